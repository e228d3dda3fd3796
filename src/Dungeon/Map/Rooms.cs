using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Jalrebex.Dungeon.Map
{
    /// <summary>
    /// フロアの部屋の一覧
    /// </summary>
    public class Rooms
    {
        public Rooms(List<Room> roomList)
        {
            this.roomList = roomList;
        }

        public List<Room> roomList { get; private set; }

        /// <summary>
        /// 一番広い部屋
        /// </summary>
        public Room GetMainRoom()
        {
            return roomList.OrderByDescending(r => r.tileList.Count).First();
        }

        public Room GetRandomRoom()
        {
            return roomList[Random.Range(0, roomList.Count)];
        }
    }
}
