using System.Collections.Generic;
using UnityEngine;

namespace Jalrebex.Dungeon.Map
{
    /// <summary>
    /// 部屋
    /// </summary>
    public class Room
    {
        public Room(List<Tile> tileList)
        {
            this.tileList = tileList;
        }

        public List<Tile> tileList { get; private set; }

        public Tile GetRandomTile()
        {
            return tileList[Random.Range(0, tileList.Count)];
        }
    }
}
