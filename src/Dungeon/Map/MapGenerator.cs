/*
 * Builds one floor from generation and map tip settings. Rooms are placed at random without
 * touching, each joined to the previous one by an L-shaped corridor, and every other cell becomes
 * wall inside a five-cell ring of outer walls. Generate sets the shared tile colours, creates
 * every Tile under root, stores the rooms, and loads the tiles into TileCache, whose walkable and
 * unwalkable lists become the CollisionDetection lists. Dig later turns one wall in the cache's
 * unwalkable list into path.
 */
using System.Collections.Generic;
using System.Linq;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Dungeon.Map
{
    /// <summary>
    /// マップ（部屋・通路・壁）の生成を担当するクラス
    /// </summary>
    public class MapGenerator
    {
        /// <summary>
        /// マップの外を埋める壁の厚さ
        /// 1列目はmapNearAroundWallTile、それより外はmapAroundWallTile
        /// </summary>
        private const int AROUND_WALL_WIDTH = 5;

        /// <summary>
        /// 部屋を置く試行回数
        /// </summary>
        private const int ROOM_TRY_COUNT = 100;

        /// <summary>
        /// 部屋の矩形
        /// </summary>
        private struct RoomRect
        {
            /// <summary>
            /// x and y are the room's lowest corner cell, and w and h are its size in cells.
            /// </summary>
            public int x, y, w, h;

            public RoomRect(int x, int y, int w, int h)
            {
                this.x = x;
                this.y = y;
                this.w = w;
                this.h = h;
            }
        }

        private DungeonMapTipSetting mapTip;
        private DungeonGenerateSetting generateSetting;
        private Transform root;

        public MapGenerator(DungeonMapTipSetting mapTip, DungeonGenerateSetting generateSetting, GameObject root)
        {
            this.mapTip = mapTip;
            this.generateSetting = generateSetting;
            this.root = root.transform;
        }

        public Rooms rooms { get; private set; }

        /// <summary>
        /// 部屋を置き、前の部屋と通路でつなぎ、残りを壁で埋めてタイルを生成する
        /// </summary>
        public void Generate()
        {
            // Overwrites the shared colour constants with this floor's palette.
            Const.GROUND_TILE_COLOR = mapTip.GroundColor;
            Const.WALL_TILE_COLOR = mapTip.WallColor;

            int width = generateSetting.MapWidth;
            int height = generateSetting.MapHeight;
            // 0: 壁, 1以上: 部屋番号+1, -1: 通路
            var map = new int[width, height];
            var rects = new List<RoomRect>();

            // Stops after RoomCount rooms or 100 tries, so a crowded map can end up with fewer
            // rooms, possibly none.
            for (int i = 0; i < ROOM_TRY_COUNT && rects.Count < generateSetting.RoomCount; i++)
            {
                // The integer Random.Range excludes its upper bound, hence the +1. With min 3 and
                // max 6 a side is 3 to 6 cells, then clamped to the map size.
                int w = Mathf.Min(Random.Range(generateSetting.RoomMinSize, generateSetting.RoomMaxSize + 1), width);
                int h = Mathf.Min(Random.Range(generateSetting.RoomMinSize, generateSetting.RoomMaxSize + 1), height);
                // The range keeps the room inside the map: with width 20 and w 6, rx runs from 0
                // to 14.
                int rx = Random.Range(0, width - w + 1);
                int ry = Random.Range(0, height - h + 1);

                // 部屋同士は1マス以上離す
                if (rects.Any(r => rx <= r.x + r.w && r.x <= rx + w && ry <= r.y + r.h && r.y <= ry + h))
                {
                    continue;
                }
                rects.Add(new RoomRect(rx, ry, w, h));
                for (int x = rx; x < rx + w; x++)
                {
                    for (int y = ry; y < ry + h; y++)
                    {
                        // A room's mark is the list count after adding it, so the first room
                        // writes 1, the second 2, and so on.
                        map[x, y] = rects.Count;
                    }
                }
            }

            // 各部屋を1つ前の部屋とL字の通路でつなぐので、全ての部屋がつながる
            for (int i = 1; i < rects.Count; i++)
            {
                // One random cell in each of the two rooms anchors the corridor.
                int ax = Random.Range(rects[i - 1].x, rects[i - 1].x + rects[i - 1].w);
                int ay = Random.Range(rects[i - 1].y, rects[i - 1].y + rects[i - 1].h);
                int bx = Random.Range(rects[i].x, rects[i].x + rects[i].w);
                int by = Random.Range(rects[i].y, rects[i].y + rects[i].h);

                for (int x = Mathf.Min(ax, bx); x <= Mathf.Max(ax, bx); x++)
                {
                    // The horizontal leg runs along row ay and the vertical leg along column bx,
                    // meeting at (bx, ay). Only wall cells become path, so any rooms crossed keep
                    // their number.
                    if (map[x, ay] == 0) map[x, ay] = -1;
                }
                for (int y = Mathf.Min(ay, by); y <= Mathf.Max(ay, by); y++)
                {
                    if (map[bx, y] == 0) map[bx, y] = -1;
                }
            }

            var roomTiles = rects.Select(r => new List<Tile>()).ToList();
            var path = new List<Tile>();
            var walls = new List<Tile>();
            var aroundWalls = new List<Tile>();

            // The scan runs five cells past every edge, and those outside cells become outer
            // walls.
            for (int x = -AROUND_WALL_WIDTH; x < width + AROUND_WALL_WIDTH; x++)
            {
                for (int y = -AROUND_WALL_WIDTH; y < height + AROUND_WALL_WIDTH; y++)
                {
                    if (x < 0 || y < 0 || x >= width || y >= height)
                    {
                        // Cells one step outside the map, corners included, use the near-wall
                        // tile, and farther cells use the outer tile. For a 20-wide map, x = -1
                        // and x = 20 are near but x = -2 is not.
                        bool near = x >= -1 && y >= -1 && x <= width && y <= height;
                        aroundWalls.Add(new Tile(x, y, near ? mapTip.MapNearAroundWallTile : mapTip.MapAroundWallTile, mapTip.WallColor, root));
                    }
                    else if (map[x, y] > 0)
                    {
                        // The cell value minus one selects the room's tile list, in the same order
                        // as rects.
                        roomTiles[map[x, y] - 1].Add(new Tile(x, y, mapTip.MapTile, mapTip.GroundColor, root));
                    }
                    else if (map[x, y] < 0)
                    {
                        path.Add(new Tile(x, y, mapTip.PathTile, mapTip.GroundColor, root));
                    }
                    else
                    {
                        walls.Add(new Tile(x, y, mapTip.MapWallTile, mapTip.WallColor, root));
                    }
                }
            }

            rooms = new Rooms(roomTiles.Select(t => new Room(t)).ToList());

            var cache = SimpleSingleton<TileCache>.Instance;
            cache.CacheTiles(rooms, path, walls, aroundWalls);
            // The collision lists are taken from the cache only after all tiles have been cached.
            SimpleSingleton<CollisionDetection>.Instance.walkableTiles = cache.walkableTile;
            SimpleSingleton<CollisionDetection>.Instance.unwalkableTiles = cache.unwalkableTile;
        }

        /// <summary>
        /// 壁を掘って通路にする
        /// 外周の壁は掘れない
        /// </summary>
        public void Dig(TileBase wall)
        {
            var cache = SimpleSingleton<TileCache>.Instance;
            var target = cache.unwalkableTile.Find(t => t.Equals(wall));
            // A coordinate not present in the cache's unwalkable list is left unchanged.
            if (target == null)
            {
                return;
            }
            cache.unwalkableTile.Remove(target);
            // The old wall object is disposed before a path tile is created at the same
            // coordinate.
            target.Dispose();

            // On a boss floor, dug paths use the boss floor colour instead of this map's ground
            // colour.
            var color = generateSetting.IsBossFloor ? Const.BOSSFLOOR_COLOR : mapTip.GroundColor;
            var path = new Tile(target.x, target.y, mapTip.PathTile, color, root);
            // The new tile goes into both the path and the walkable lists, so it is treated as
            // floor from then on.
            cache.path.Add(path);
            cache.walkableTile.Add(path);
        }
    }
}
