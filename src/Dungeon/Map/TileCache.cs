/*
 * Holds the current floor's tiles as lists for coordinate lookups. CacheTiles must run before any
 * query: it stores the rooms, copies the path, unwalkable and wall-adjacent tiles, and builds the
 * walkable list from every room tile plus the path. The neighbor queries offset a character's grid
 * position and search these lists linearly for a tile at that spot. Dispose disposes the cached
 * tiles and clears the singleton instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Jalrebex.Character;

namespace Jalrebex.Dungeon.Map
{
    public class TileCache : SimpleSingleton<TileCache>, IDisposable
    {
        public List<TileBase> walkableTile { get; private set; }
        public List<TileBase> unwalkableTile { get; private set; }
        public List<TileBase> aroundWallTile { get; private set; }
        public Rooms rooms { get; private set; }
        public List<TileBase> path { get; private set; }

        /// <summary>
        /// Decides tile equality for IsWalkable and IsUnwalkable in place of reference equality.
        /// </summary>
        private TileBaseComparer comparer = new TileBaseComparer();

        public virtual void Dispose()
        {
            // Path tiles are disposed through walkableTile, which contains them, so the path list
            // needs no pass of its own.
            if (this.walkableTile != null)
            {
                foreach (var t in this.walkableTile)
                {
                    t.Dispose();
                }
            }

            if (this.unwalkableTile != null)
            {
                foreach (var t in this.unwalkableTile)
                {
                    t.Dispose();
                }
            }

            if (this.aroundWallTile != null)
            {
                foreach (var t in this.aroundWallTile)
                {
                    t.Dispose();
                }
            }

            // Resets the singleton field so this disposed cache is no longer the shared instance.
            SimpleSingleton<TileCache>.mInstance = null;
        }

        /// <summary>
        /// The method is generic so callers can pass lists of a TileBase subtype, because a List of
        /// a subtype cannot be passed as List&lt;TileBase&gt;.
        /// </summary>
        public void CacheTiles<T>(Rooms _rooms, List<T> _path, List<T> _unwalkableTile, List<T> _aroundWallTile) where T : TileBase
        {
            this.rooms = _rooms;

            // pathのキャッシュ
            this.path = new List<TileBase>();
            foreach (T t in _path)
            {
                this.path.Add(t);
            }

            // roomsから部屋タイルとパスタイルを足して通行可能タイルとする
            this.walkableTile = new List<TileBase>();
            foreach (var room in this.rooms.roomList)
            {
                foreach (var t in room.tileList)
                {
                    this.walkableTile.Add(t);
                }
            }
            // Path tiles are appended after all room tiles, so walkable lookups find room tiles
            // first.
            this.walkableTile.AddRange(this.path);

            // unwalkableTileのコピー
            this.unwalkableTile = new List<TileBase>();
            // The tiles are copied into new lists, so later changes to the caller's lists do not
            // alter the cache.
            foreach (var t in _unwalkableTile)
            {
                this.unwalkableTile.Add(t);
            }

            // aroundWallTileのコピー
            this.aroundWallTile = new List<TileBase>();
            foreach (var t in _aroundWallTile)
            {
                this.aroundWallTile.Add(t);
            }
        }

        public bool IsWalkable(TileBase tile)
        {
            return this.walkableTile.Contains(tile, this.comparer);
        }

        public bool IsUnwalkable(TileBase tile)
        {
            return this.unwalkableTile.Contains(tile, this.comparer);
        }

        /// <summary>
        /// 周囲のタイルを取得する.
        /// </summary>
        /// <param name="character">Character.</param>
        /// <returns>The near tiles. 左回り</returns>
        public List<TileBase> CollectNearTiles(CharacterBase character, int distance = 1)
        {
            // Only the four straight directions are checked, and missing tiles are skipped. The
            // result therefore holds zero to four tiles, and its indices do not map to fixed
            // directions.
            List<TileBase> tiles = new List<TileBase>();

            // The order is right, up, left, down, so with distance 2 a character at (5,5) checks
            // (7,5), (5,7), (3,5) and (5,3).
            Vector2[] nearTiles = new Vector2[]
            {
                new Vector2(distance, 0),
                new Vector2(0, distance),
                new Vector2(-distance, 0),
                new Vector2(0, -distance),
            };

            foreach (Vector2 offset in nearTiles)
            {
                // The character is passed as a TileBase, so its grid x and y are the search
                // origin.
                var tile = this.FindArroundTile(character, (int)offset.x, (int)offset.y);

                if (tile != null)
                {
                    tiles.Add(tile);
                }
            }

            return tiles;
        }

        /// <summary>
        /// 周囲の(通行できる)タイルを取得する.
        /// </summary>
        /// <param name="character">Character.</param>
        /// <returns>The near walkable tiles.左回り</returns>
        public List<TileBase> CollectNearWalkableTiles(CharacterBase character, int distance = 1)
        {
            List<TileBase> tiles = new List<TileBase>();

            Vector2[] nearTiles = new Vector2[]
            {
                new Vector2(distance, 0),
                new Vector2(0, distance),
                new Vector2(-distance, 0),
                new Vector2(0, -distance),
            };

            foreach (Vector2 offset in nearTiles)
            {
                TileBase tile;
                // Ghosts search walkable and unwalkable tiles together, so wall tiles can appear
                // in their result.
                if (character.IsGhost)
                {
                    tile = this.FindArroundTile(character, (int)offset.x, (int)offset.y);
                }
                else
                {
                    tile = this.FindWalkableTile(character, (int)offset.x, (int)offset.y);
                }

                if (tile != null)
                {
                    tiles.Add(tile);
                }
            }

            return tiles;
        }

        public TileBase FindArroundTile(TileBase selectedTile, int offsetX, int offsetY)
        {
            // A fresh combined list is built on each call, so every search covers both lists in
            // walkable-first order.
            var tiles = new List<TileBase>();
            tiles.AddRange(this.walkableTile);
            tiles.AddRange(this.unwalkableTile);

            return this.FindTile(tiles, selectedTile, offsetX, offsetY);
        }

        public TileBase FindWalkableTile(TileBase selectedTile, int offsetX, int offsetY)
        {
            return this.FindTile(this.walkableTile, selectedTile, offsetX, offsetY);
        }

        public TileBase FindTile(List<TileBase> targetList, TileBase selectedTile, int offsetX, int offsetY)
        {
            // Returns the first tile at the target coordinates, or null when none matches.
            return targetList.Find(x => x.x == selectedTile.x + offsetX && x.y == selectedTile.y + offsetY);
        }
    }
}
