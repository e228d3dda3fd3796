/*
 * Keeps the current floor's stairs, player, enemies, items and its walkable and unwalkable tile
 * lists, and answers position queries by coordinate equality against a TileBase. MapGenerator
 * fills the tile lists. The hit methods return the object on a tile or null, and the direction
 * helpers compute the neighbouring coordinate first and then look it up. DisposeAll tears down
 * every floor object and the shared TileCache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalrebex.Character;
using Jalrebex.Dungeon.Map;

namespace Jalrebex.Dungeon {

  /// <summary>
  /// フロア上の物（階段・プレイヤー・敵・アイテム・タイル）の位置関係を判定するクラス
  /// </summary>
  public class CollisionDetection : SimpleSingleton<CollisionDetection> {
    public Stairs stairs;
    public Player player;
    /// <summary>
    /// A null enemy or item list is treated as empty by every query below.
    /// </summary>
    public List<Enemy> enemy;
    public List<Item.Item> item;
    public List<TileBase> walkableTiles = new List<TileBase>();
    public List<TileBase> unwalkableTiles = new List<TileBase>();

    /// <summary>
    /// フロアの物をすべて破棄する
    /// </summary>
    public void DisposeAll() {
      if(stairs != null) {
        stairs.Dispose();
      }
      if(player != null) {
        player.Dispose();
      }
      if(enemy != null) {
        // ToList copies the list first, so the loop is unaffected if Dispose removes enemies from
        // it.
        enemy.ToList().ForEach(e => e.Dispose());
      }
      if(item != null) {
        item.ForEach(i => i.Dispose());
      }
      // The tile cache is disposed even when none of the floor objects exist.
      SimpleSingleton<TileCache>.Instance.Dispose();
    }

    /// <summary>
    /// そのマスに階段・プレイヤー・敵・アイテムのどれかがあるか
    /// </summary>
    public bool IsHit(TileBase tile) {
      return hitStairs(tile) != null || IsCharacterExist(tile) || hitItem(tile) != null;
    }

    public bool IsCharacterExist(TileBase tile) {
      return hitPlayer(tile) != null || hitEnemy(tile) != null;
    }

    public Stairs hitStairs(TileBase tile) {
      return stairs != null && stairs.Equals(tile) ? stairs : null;
    }

    public Player hitPlayer(TileBase tile) {
      // A player whose GameObject is gone counts as absent.
      return player != null && player.gameObject != null && player.Equals(tile) ? player : null;
    }

    public Enemy hitEnemy(TileBase tile) {
      // Find returns the first match, so when two enemies share a tile only one is reported.
      return enemy == null ? null : enemy.Find(e => e.Equals(tile));
    }

    public Item.Item hitItem(TileBase tile) {
      return item == null ? null : item.Find(i => i.Equals(tile));
    }

    public bool IsWalkable(TileBase tile) {
      return walkableTiles.Contains(tile);
    }

    public bool IsWalkable(CharacterBase character, Input.Direction direction) {
      // A character is passed where a tile is expected, so its own coordinates serve as the
      // starting tile.
      return IsWalkable(GetTileFromDirection(character, direction));
    }

    public bool IsUnwalkable(TileBase tile) {
      return unwalkableTiles.Contains(tile);
    }

    public bool IsUnwalkable(CharacterBase character, Input.Direction direction) {
      return IsUnwalkable(GetTileFromDirection(character, direction));
    }

    /// <summary>
    /// 指定方向に指定距離だけ進んだ座標
    /// </summary>
    public TileBase GetTileFromDirection(TileBase tile, Input.Direction direction, int distance = 1) {
      // UP adds to y and DOWN subtracts, as y grows upward. From (3, 4) with distance 2, LEFT
      // gives (1, 4).
      switch(direction) {
        case Input.Direction.UP:
          return new TileBase(tile.x, tile.y + distance);
        case Input.Direction.DOWN:
          return new TileBase(tile.x, tile.y - distance);
        case Input.Direction.LEFT:
          return new TileBase(tile.x - distance, tile.y);
        case Input.Direction.RIGHT:
          return new TileBase(tile.x + distance, tile.y);
      }
      // Any other direction, such as NONE, yields a copy of the same coordinate.
      return new TileBase(tile);
    }

    /// <summary>
    /// 指定方向の隣にある掘れる壁（なければnull）
    /// </summary>
    public TileBase GetWallFromDirection(CharacterBase character, Input.Direction direction) {
      // Returns the wall stored in unwalkableTiles rather than the computed coordinate, or null
      // when that neighbour is not in the list.
      return FindTile(unwalkableTiles, GetTileFromDirection(character, direction));
    }

    /// <summary>
    /// 指定方向の隣にいる敵（いなければnull）
    /// </summary>
    public Enemy GetEnemyFromDirection(CharacterBase character, Input.Direction direction) {
      // NONE is ruled out because it would look at the character's own tile.
      return direction == Input.Direction.NONE ? null : hitEnemy(GetTileFromDirection(character, direction));
    }

    /// <summary>
    /// 上下左右の隣にいる敵 すべての方向をキーに持ち、いなければnull
    /// </summary>
    public Dictionary<Input.Direction, Enemy> GetArroundEnemies(CharacterBase character) {
      // Every enum value becomes a key, and NONE always maps to null.
      return Enum.GetValues(typeof(Input.Direction)).Cast<Input.Direction>()
        .ToDictionary(d => d, d => GetEnemyFromDirection(character, d));
    }

    /// <summary>
    /// 四角い範囲（中心から縦横range マス）にいる敵
    /// </summary>
    public List<CharacterBase> GetArroundEnemies(CharacterBase character, int range) {
      // The square uses the larger of the x and y distances, so range 1 covers the eight
      // neighbours and the centre, and an enemy at dx 1, dy 1 counts.
      return (enemy == null ? new List<Enemy>() : enemy)
        .Where(e => Math.Abs(e.x - character.x) <= range && Math.Abs(e.y - character.y) <= range)
        .Cast<CharacterBase>().ToList();
    }

    /// <summary>
    /// 上下左右range マスまでの通行できるタイルにいる敵
    /// </summary>
    public List<CharacterBase> CollectNearEnemies(CharacterBase character, int range) {
      var res = new List<CharacterBase>();
      // Results are appended one distance at a time, nearest first, from 1 up to range.
      for(int i = 1; i <= range; i++) {
        res.AddRange(CollectNearWalkableTiles(character, i).Select(hitEnemy).Where(e => e != null));
      }
      return res;
    }

    /// <summary>
    /// 四角い範囲（中心から縦横range マス）のタイル 中心を含む
    /// </summary>
    public List<TileBase> GetTilesOfSquarebleRange(CharacterBase character, int range) {
      // Unlike the enemy query, this returns tiles of both kinds, walls included, and keeps the
      // centre tile.
      return walkableTiles.Concat(unwalkableTiles)
        .Where(t => Math.Abs(t.x - character.x) <= range && Math.Abs(t.y - character.y) <= range)
        .ToList();
    }

    public List<TileBase> CollectNearWalkableTiles(CharacterBase character, int distance = 1) {
      return SimpleSingleton<TileCache>.Instance.CollectNearWalkableTiles(character, distance);
    }

    /// <summary>
    /// その座標にあるマップタイル
    /// </summary>
    public TileBase FindTile(TileBase tile) {
      // Walkable tiles are searched first, so a coordinate present in both lists resolves to the
      // walkable tile.
      var found = FindTile(walkableTiles, tile);
      return found != null ? found : FindTile(unwalkableTiles, tile);
    }

    private TileBase FindTile(List<TileBase> tiles, TileBase tile) {
      return tiles.Find(t => t.Equals(tile));
    }
  }
}
