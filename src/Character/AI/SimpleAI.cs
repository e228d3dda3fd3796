using UnityEngine;

using Jalrebex.Input;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;

namespace Jalrebex.Character.AI {
	/// <summary>
	/// Simple AI is move random. If the character next to, the character attack.
	/// </summary>
	public class SimpleAI : AIBase {

		//
		// Constructors
		//

		/// <summary>
		/// Initializes a new instance of the <see cref="Jalrebex.Character.AI.SimpleAI"/> class.
		/// </summary>
		/// <param name="enemy">Enemy.</param>
		public SimpleAI( Enemy enemy ) : base( enemy ) {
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
		/// 方向を選択する処理
		/// ランダムに選択する
		/// </summary>
		/// <returns>Direction</returns>
		protected override Direction SelectMoveDirection() {
			return GetRandomArroundTile();
		}
	}
}
