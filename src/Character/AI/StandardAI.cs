/*
 * Attacks a player that the base class finds within attack range, and moves otherwise. Once the
 * player is discovered, each step heads toward them along the A* next tile; if not, it steps to a
 * random adjacent tile. The base class calls SelectMoveDirection again after every finished step,
 * so the direction is worked out afresh each step.
 */
using UnityEngine;

using Jalrebex.Input;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;

namespace Jalrebex.Character.AI {
	/// <summary>
	/// プレイヤーを見つけるとA*アルゴリズムを利用して最短経路を選択してプレイヤーに向けて移動する
	/// </summary>
	public class StandardAI : AIBase {

		//
		// Constructors
		//

		/// <summary>
		/// Initializes a new instance of the <see cref="Jalrebex.Character.AI.StandardAI"/> class.
		/// </summary>
		/// <param name="enemy">Enemy.</param>
		public StandardAI( Enemy enemy ) : base( enemy ) {
		}

		/// <summary>
		/// 行動の流れ
		/// 敵の周りにプレイヤーがいるかどうかチェックして、いた場合は攻撃を仕掛ける、いない場合は移動する
		/// </summary>
		/// <returns>Direction</returns>
		protected override Direction ActionEntity() {
			var player = GetNearPlayerIfExist();
			if ( player != null ) {
				EnemyAttack( player );
				return TileToDirection( player );
			} else {
				EnemyMove();
				return Direction.NONE;
			}
		}

		/// <summary>
		/// 移動方向を求める
		/// </summary>
		/// <returns>The target direction.</returns>
		protected override Direction SelectMoveDirection() {
			// Discovery is checked again on every step, so losing the player mid-move clears the
			// mark and switches to random wandering.
			if ( !enemy.IsDiscoverPlayer() ) {
				enemy.DisableDiscoverMark();
				return GetRandomArroundTile();
			}
			var player = SimpleSingleton<CollisionDetection>.Instance.player;
			// Make sure player could stay this tile
			if ( !player.IsInWalkableTile() && !enemy.IsGhost ) {
				// A non-ghost enemy falls back to wandering when the player stands on an
				// unwalkable tile, while a ghost keeps chasing.
				enemy.DisableDiscoverMark();
				return GetRandomArroundTile();
			}

			var toward = Astar.NextMoveTile( enemy, player );
			return GetDirectionFromTile( enemy, toward );
		}

		/// <summary>
		/// Only the four orthogonal neighbours give a direction, e.g. tile (3,4) and toward (3,5)
		/// give UP; a diagonal or identical tile gives NONE.
		/// </summary>
		private Direction GetDirectionFromTile( TileBase tile, TileBase toward  ) {
			if ( tile.x == toward.x && tile.y + 1 == toward.y ) {
				return Direction.UP;
			} else if ( tile.x == toward.x && tile.y - 1 == toward.y ) {
				return Direction.DOWN;
			} else if ( tile.x - 1 == toward.x && tile.y == toward.y ) {
				return Direction.LEFT;
			} else if ( tile.x + 1 == toward.x && tile.y == toward.y ) {
				return Direction.RIGHT;
			} else {
				return Direction.NONE;
			}
		}
	}
}
