using System;
using System.Collections.Generic;
using System.Linq;

using UnityEngine;

using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Input;
using Jalrebex.Sound;
using Jalrebex.Turn;
using Jalrebex.Utility;


namespace Jalrebex.Character.AI {
	/// <summary>
	/// Abstract class for implementing Enemy behavior
	/// </summary>
	public abstract class AIBase {

		//
		// Variables
		//

		/// <summary>
		/// 自信の参照
		/// </summary>
		protected Enemy enemy;

		/// <summary>
		/// 移動カウント
		/// </summary>
		public float moveCount { get; protected set; }

		/// <summary>
		/// 行動カウント
		/// </summary>
		public float actionCount { get; protected set; }


		//
		// Constructors
		//

		/// <summary>
		/// Initializes a new instance of the <see cref="Jalrebex.Character.AI.AIBase"/> class.
		/// </summary>
		/// <param name="enemy">Enemy.</param>
		public AIBase( Enemy enemy ) {
			this.enemy = enemy;
			Setup();
		}


		//
		// Methods
		//

		/// <summary>
		/// 初期設定
		/// </summary>
		protected void Setup() {
			moveCount = 0f;
			enemy.mover.OnEndMove += NextTurnOrRecursive;
			enemy.mover.OnEndMove += EnemyDiscoverPlayer;
		}

		/// <summary>
		/// 敵キャラがプレイヤーを発見するかどうか
		/// </summary>
		protected void EnemyDiscoverPlayer() {
			enemy.IsDiscoverPlayer();
		}

		/// <summary>
		/// Enemy ターン終了
		/// </summary>
		/// <param name="reduction">行動カウントを減らすか否か( default = true )</param>
		/// <param name="duration">終了までにかかるまでの待機時間( default = 0f )</param>
		protected void EndEnemyTurn( bool reduction = true, float duration = 0f ) {
			if ( reduction ) {
				actionCount--;
			}
			if ( actionCount >= 1 ) {
				ActionEntity();
			} else {
				SingletonMonoBehaviour<EnemyTurnSequencer>.Instance.Next( duration );
			}
		}

		/// <summary>
		/// 行動のエントリーポイント
		/// </summary>
		/// <returns>Direction</returns>
		public Direction Action() {
			actionCount += enemy.ActionSpeed;
			if ( actionCount < 1 ) {
				EndEnemyTurn( false );
				return Direction.NONE;
			}
			return ActionEntity();
		}

		/// <summary>
		/// 現在位置カウントを減らして行動を継続するか、行動を終了するかを判断する
		/// </summary>
		protected void NextTurnOrRecursive() {
			moveCount--;
			if ( moveCount < 1 ) {
				EndEnemyTurn();
			} else {
				enemy.Move( SelectMoveDirection() );
			}
		}

		/// <summary>
		/// 隣接しているPlayerを返す
		/// </summary>
		/// <returns>隣接していない場合はnull</returns>
		protected Player GetNearPlayerIfExist() {
			List<TileBase> tiles = new List<TileBase>();
			var range = enemy.AttackRange;
			for ( int i = 1; i <= range; i++ ) {
				tiles.AddRange( SimpleSingleton<TileCache>.Instance.CollectNearWalkableTiles( enemy, i ) );
			}
			Player player = tiles
				.Select( tile => SimpleSingleton<CollisionDetection>.Instance.hitPlayer( tile ) )
				.SingleOrDefault( p => p != null );

			// エネミーが幽霊属性であれば遮蔽物を無視して攻撃を当てる
			if ( enemy.IsGhost || player == null ) {
				return player;
			}
			// 遮蔽物を検出する処理
			var diffX = player.x - enemy.x;
			var diffY = player.y - enemy.y;
			
			if ( diffX == 0 && diffY > 0 ) {
				// プレイヤーが上に存在していた場合
				for ( int y = 1 ; y <= diffY ; y++ ) {
					if ( SimpleSingleton<CollisionDetection>.Instance.IsUnwalkable( new TileBase( enemy.x, enemy.y + y ) ) ) {
						return null;
					}
				}
				return player;
			} else if ( diffX == 0 && diffY < 0 ) {
				// プレイヤーが下に存在していた場合
				for ( int y = 1 ; y <= Mathf.Abs( diffY ) ; y++ ) {
					if ( SimpleSingleton<CollisionDetection>.Instance.IsUnwalkable( new TileBase( enemy.x, enemy.y - y ) ) ) {
						return null;
					}
				}
				return player;
			} else if ( diffY == 0 && diffX > 0 ) {
				// プレイヤーが右に存在していた場合
				for ( int x = 1 ; x <= diffX ; x++ ) {
					if ( SimpleSingleton<CollisionDetection>.Instance.IsUnwalkable( new TileBase( enemy.x + x, enemy.y ) ) ) {
						return null;
					}
				}
				return player;
			} else if ( diffY == 0 && diffX < 0 ) {
				// プレイヤーが左に存在していた場合
				for ( int x = 1 ; x <= Mathf.Abs( diffX ) ; x++ ) {
					if ( SimpleSingleton<CollisionDetection>.Instance.IsUnwalkable( new TileBase( enemy.x - x, enemy.y ) ) ) {
						return null;
					}
				}
				return player;
			}
			return null;
		}

		/// <summary>
		/// エネミーがアタックするときのエントリーポイント
		/// この処理が呼ばれた後ターン終了処理が続く
		/// </summary>
		/// <param name="player">Player.</param>
		protected void EnemyAttack( Player player ) {
			enemy.Attack( player );
			EndEnemyTurn( true, Const.ATTACK_DURATION );
		}

		/// <summary>
		/// Enemyの移動量に達した場合はターン終了
		/// 達していない場合は方向を計算して移動
		/// </summary>
		/// <returns>Direction</returns>
		protected Direction EnemyMove() {
			moveCount += enemy.MoveSpeed;
			if ( moveCount < 1 ) {
				EndEnemyTurn( true, 0f );
				return Direction.NONE;
			}
			var direction = SelectMoveDirection();

			// 移動先にキャラクターが存在していた場合は移動だけをターンから除外する
			if ( IsCharacterExist( enemy, direction ) ) {
				moveCount -= enemy.MoveSpeed;
				EndEnemyTurn();
				return Direction.NONE;
			}

			enemy.Move( direction );

			return direction;
		}

		/// <summary>
		/// タイルから指定方向にタイルを向いて存在するかを判定
		/// </summary>
		/// <returns><c>true</c>, if character exist was ised, <c>false</c> otherwise.</returns>
		/// <param name="tile">Tile.</param>
		/// <param name="direction">Direction.</param>
		protected bool IsCharacterExist( TileBase tile, Direction direction ) {
			if ( direction == Direction.NONE ) {
				return false;
			}
			var t = SimpleSingleton<CollisionDetection>.Instance.GetTileFromDirection(
				tile,
				direction,
				1
			);
			return SimpleSingleton<CollisionDetection>.Instance.IsCharacterExist( t );
		}

		/// <summary>
		/// ランダムで周囲のTileからDirectionを求めて返す
		/// </summary>
		/// <returns>NONEは周囲が全部キャラクターならば</returns>
		protected Direction GetRandomArroundTile() {
			// walkableなタイル取得
			var tiles = SimpleSingleton<TileCache>.Instance.CollectNearWalkableTiles( enemy, 1 );

			var cd = SimpleSingleton<CollisionDetection>.Instance;
			// もし周囲が全部キャラクターならば
			if ( tiles.All( t => cd.IsCharacterExist( t ) ) ) {
				return Direction.NONE;
			}

			// タイルリストから一枚選択
			var index = UnityEngine.Random.Range( 0, tiles.Count );
			var tile = tiles[ index ];
			if ( cd.IsCharacterExist( tile ) ) {
				return SelectMoveDirection();
			}

			return TileToDirection( tile );
		}

		/// <summary>
		/// TileからTileの方向を求める
		/// </summary>
		/// <returns>The to direction.</returns>
		/// <param name="tile">Tile.</param>
		protected Direction TileToDirection( TileBase tile ) {
			// 現在地からターゲットTileの方向を割り出す
			if ( tile == null ) {
				return Direction.NONE;
			}
			if ( tile.x - enemy.x > 0 ) {
				return Direction.RIGHT;
			} else if ( tile.x - enemy.x < 0 ) {
				return Direction.LEFT;
			} else if ( tile.y - enemy.y > 0 ) {
				return Direction.UP;
			} else if ( tile.y - enemy.y < 0 ) {
				return Direction.DOWN;
			} else {
				return Direction.NONE;
			}
		}

		/// <summary>
		/// Act this instance.
		/// </summary>
		protected abstract Direction ActionEntity();

		/// <summary>
		/// Selects the move direction.
		/// </summary>
		/// <returns>The move direction.</returns>
		protected abstract Direction SelectMoveDirection();
	}
}
