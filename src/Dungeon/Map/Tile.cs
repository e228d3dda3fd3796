using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Dungeon.Map
{
    /// <summary>
    /// マップチップ1枚
    /// </summary>
    public class Tile : TileBase
    {
        public Tile(int x, int y, GameObject prefab, Color color, Transform parent) : base(x, y)
        {
            Instantiate(prefab, Const.TILE_SIZE, parent);
            gameObject.GetComponent<SpriteRenderer>().color = color;
        }
    }
}
