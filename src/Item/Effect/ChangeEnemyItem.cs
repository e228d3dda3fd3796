/*
 * Replaces each target with a new Enemy built from the configured prefab on the same tile, keeping
 * boss status. The new enemy is added to the collision registry.
 */
using Jalrebex.Character;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    /// <summary>
    /// 敵キャラを好きなものに変更できるアイテム
    /// </summary>
    public class ChangeEnemyItem : ItemBehaviour
    {
        //変更する種族のプレハブ
        [SerializeField]
        private GameObject prefab;

        protected override void Use()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_USE, itemName));
            foreach (var target in Targets)
            {
                SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_RABBIT, target.CharacterName));
                ChangeEnemy(target);
            }
        }

        private void ChangeEnemy(CharacterBase character)
        {
            // Tile, boss flag and parent transform are read before Kill, so they come from the
            // character as it was.
            var position = new TileBase(character.x, character.y);
            var isBoss = character.IsBoss;
            var root = SingletonMonoBehaviour<DungeonManager>.Instance.Root.transform;
            character.Kill();
            // The new enemy is placed under the dungeon Root.
            var enemy = new Enemy(position, prefab, root);
            if (isBoss)
            {
                enemy.ToBoss();
            }
            // Registering the enemy is what makes it known to CollisionDetection's enemy list.
            CollisionDetection.Instance.enemy.Add(enemy);
        }
    }
}
