/*
 * Builds one dungeon floor in a fixed order. It first clears the collision registry, then builds
 * the map with MapGenerator. It then places the stairs in the main room and the player in a random
 * room, and registers both. Enemies and items follow, each on shuffled walkable tiles, with every
 * kind picked by a weighted DungeonLotBox draw. On boss floors one random enemy becomes the boss,
 * and the walkable tiles and floor counter are tinted.
 */
using Jalrebex.Character;
using Jalrebex.Dungeon.Map;
using Jalrebex.Item;
using Jalrebex.Turn;
using Jalrebex.Utility;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Dungeon {

  /// <summary>
  /// ダンジョン生成で使われる要素を生成を担当するクラス
  /// </summary>
  public class DungeonGenerator {
    private GameObject stairsPrefab;
    private GameObject playerPrefab;
    public Player player;
    private DungeonMapTipSetting mapTipSetting;
    private GameObject root;
    public List<Enemy> enemy = new List<Enemy>();
    public List<Item.Item> item = new List<Item.Item>();

    public DungeonGenerator(DungeonMapTipSetting mapTipSetting, GameObject root, GameObject stairsPrefab, GameObject playerPrefab) {
      this.root = root;
      this.mapTipSetting = mapTipSetting;
      this.stairsPrefab = stairsPrefab;
      this.playerPrefab = playerPrefab;
    }

    /// <summary>
    /// ダンジョン生成を開始する
    /// </summary>
    public void Generate(DungeonGenerateSetting generateSetting ) {
      //最初にプレイヤー、階段、敵、アイテムの参照をすべて除去しておく
      SimpleSingleton<CollisionDetection>.Instance.stairs = null;
      SimpleSingleton<CollisionDetection>.Instance.player = null;
      SimpleSingleton<CollisionDetection>.Instance.enemy = null;
      SimpleSingleton<CollisionDetection>.Instance.item = null;

      //マップ生成
      MapGenerator mapGenerator = new MapGenerator(mapTipSetting, generateSetting, root);
      // The map has to exist first, because the stairs and player take their tiles from
      // mapGenerator.rooms.
      mapGenerator.Generate();

      //ステアーズ生成
      SimpleSingleton<CollisionDetection>.Instance.stairs = CreateStairs(mapGenerator.rooms.GetMainRoom(), generateSetting);

      //プレイヤー生成
      var player = CreatePlayer(mapGenerator.rooms.GetRandomRoom());
      // Stairs and player are registered with CollisionDetection before enemies are made, and
      // enemies before items, because both generators skip every tile where
      // CollisionDetection.IsHit is true. This order means those checks run with the earlier
      // objects already registered.
      SimpleSingleton<CollisionDetection>.Instance.player = player;
      PlayerTurn.Instance.Player = player;

      //エネミーセット
      SimpleSingleton<CollisionDetection>.Instance.enemy = CreateEnemy(generateSetting);

      //アイテムセット
      SimpleSingleton<CollisionDetection>.Instance.item = CreateItem(generateSetting);

      //BOSS階なら
      if(generateSetting.IsBossFloor) {
        //フロアの色を赤にする
        SimpleSingleton<CollisionDetection>.Instance.walkableTiles.ForEach(t => t.gameObject.GetComponent<SpriteRenderer>().color = Const.BOSSFLOOR_COLOR);
        GameObject.Find("FloorCountText").GetComponent<Text>().color = Color.red;
      } else {
        // The same FloorCountText object is found by name on every floor, so it is set back to
        // white here. Otherwise it would stay red after leaving a boss floor.
        GameObject.Find("FloorCountText").GetComponent<Text>().color = new Color(1.0f, 1.0f, 1.0f);
      }

    }

    /// <summary>
    /// ステアーズ生成
    /// </summary>
    /// <param name="room"></param>
    /// <param name="generateSetting"></param>
    /// <returns></returns>
    private Stairs CreateStairs(Room room, DungeonGenerateSetting generateSetting) {
      Tile tile = room.GetRandomTile();
      return new Stairs(tile, stairsPrefab, root.transform, !generateSetting.IsBossFloor);
    }

    /// <summary>
    /// プレイヤーを生成
    /// </summary>
    /// <param name="room"></param>
    /// <returns></returns>
    private Player CreatePlayer(Room room) {
      Tile tile = room.GetRandomTile();
      return new Player(tile, playerPrefab, root.transform);
    }

    /// <summary>
    /// エネミーを生成
    /// </summary>
    /// <param name="generateSetting"></param>
    /// <returns></returns>
    private List<Enemy> CreateEnemy(DungeonGenerateSetting generateSetting) {
      //敵を歩行可能タイルからランダムな形で生成
      var enemyRandom = GenerateEnemy(generateSetting.EnemyLotBox(), generateSetting.EnemyCount);
      // The Count check keeps FirstOrDefault from returning null when no enemy could be placed.
      // Otherwise exactly one enemy, chosen by sorting on random keys, is turned into the boss.
      if(generateSetting.IsBossFloor && enemyRandom.Count != 0) {
        //ボス階ならランダムなエネミーをランダムでボス化する
        var random = new System.Random();
        var boss = enemyRandom.OrderBy(e => random.Next()).FirstOrDefault();
        boss.ToBoss();
      }

      return enemyRandom;
    }

    /// <summary>
    /// アイテム生成
    /// </summary>
    /// <param name="generateSetting"></param>
    /// <returns></returns>
    private List<Item.Item> CreateItem(DungeonGenerateSetting generateSetting) {
      var itemRandom = GenerateItem(generateSetting.ItemLotBox(), generateSetting.ItemCount);
      return itemRandom;
    }

    /// <summary>
    /// 指定されたエネミーのランダム生成
    /// </summary>
    /// <param name="lotBox"></param>
    /// <param name="maxCount"></param>
    /// <returns></returns>
    private List<Enemy> GenerateEnemy(DungeonLotBox lotBox,int maxCount) {
      var random = new System.Random();
      // All walkable tiles are sorted on random keys, so walking them in that order puts each
      // enemy on a different random tile.
      var tiles = SimpleSingleton<TileCache>.Instance.walkableTile.OrderBy(t => random.Next());
      var res = new List<Enemy>();

      foreach(TileBase tile in tiles) {
        // Stops as soon as maxCount enemies exist (at once for none). If fewer free tiles remain,
        // the returned list is simply shorter.
        if(res.Count == maxCount) {
          break;
        }
        if(SimpleSingleton<CollisionDetection>.Instance.IsHit(tile) || res.Any(r=>r.Equals(tile))) {
          continue;
        }
        // Each enemy's prefab is a separate weighted draw, so the same kind can appear more than
        // once on a floor.
        var prefab = lotBox.Draw();
        var enemy = new Enemy(tile, prefab, root.transform);
        res.Add(enemy);
      }

      return res;
    }

    /// <summary>
    /// 指定されたアイテムのランダム生成
    /// </summary>
    /// <param name="lotBox"></param>
    /// <param name="maxCount"></param>
    /// <returns></returns>
    private List<Item.Item> GenerateItem(DungeonLotBox lotBox, int maxCount) {
      var random = new System.Random();
      // Uses the same shuffle-and-fill as GenerateEnemy. Items run after CollisionDetection.enemy
      // is set, so tiles holding enemies are checked by IsHit here.
      var tiles = SimpleSingleton<TileCache>.Instance.walkableTile.OrderBy(t => random.Next());
      var res = new List<Item.Item>();

      foreach(TileBase tile in tiles) {
        if(res.Count == maxCount) {
          break;
        }

        //すでに敵かアイテムがあったら
        if(SimpleSingleton<CollisionDetection>.Instance.IsHit(tile) || res.Any(r => r.Equals(tile))) {
          continue;
        }
        var prefab = lotBox.Draw();
        var item = new Item.Item(tile,prefab, root.transform);
        res.Add(item);
      }

      return res;
    }
  }
}
