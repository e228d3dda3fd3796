/*
 * Teleports the targets to a random free walkable tile and then calls PlayerTurn's
 * ChangePlayerActionSpeed.
 */
using Jalrebex.Dungeon;
using System.Linq;
using Jalrebex.Dungeon.Map;
using Jalrebex.Utility;
using Jalrebex.Turn;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    // ランダムなところに移動させられるアイテム
    public class JumpWarpItem : ItemBehaviour
    {
        protected override void Use()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_USE, itemName));

            var cd = CollisionDetection.Instance;

            // 移動してもいい場所の絞り込み
            var tiles = cd.walkableTiles.Where((tile) =>
            {
                // A tile qualifies only if it has no enemy, no player and no stairs, so the
                // player's current tile is never chosen.
                return cd.hitEnemy(tile) == null && cd.hitPlayer(tile) == null && cd.hitStairs(tile) == null;
            }).ToList();

            // The index is drawn once, so every target moves to the same tile. If no tile
            // qualifies, Range(0,0) returns 0 and tiles[0] throws once there is a target.
            var index = Random.Range(0, tiles.Count);
            foreach (var target in Targets)
            {
                target.ChangePosition(tiles[index].x, tiles[index].y);
                SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_JUMP, target.CharacterName));
            }

            SingletonMonoBehaviour<PlayerTurn>.Instance.ChangePlayerActionSpeed();
        }
    }
}
