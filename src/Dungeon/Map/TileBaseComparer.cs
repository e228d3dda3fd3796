using System.Collections.Generic;

namespace Jalrebex.Dungeon.Map
{
    /// <summary>
    /// タイルを座標で比較する
    /// </summary>
    public class TileBaseComparer : IEqualityComparer<TileBase>
    {
        public bool Equals(TileBase a, TileBase b)
        {
            return a.x == b.x && a.y == b.y;
        }

        public int GetHashCode(TileBase tile)
        {
            return tile.GetHashCode();
        }
    }
}
