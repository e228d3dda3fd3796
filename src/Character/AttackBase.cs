using System;

using UnityEngine;
using UnityEngine.Events;

using Jalrebex.Dungeon;
using Jalrebex.Utility;
using Jalrebex.Sound;

namespace Jalrebex.Character {
	/// <summary>
	/// 攻撃を行うための処理を実装する
	/// </summary>
	public class AttackBase {

		//
		// Variables
		//

		/// <summary>
		/// 自身の参照
		/// </summary>
		protected CharacterBase character;
		protected readonly int ATK_RATIO = 1;

		/// <summary>
		/// ダメージ倍率
		/// この倍率をみてダメージを実装する
		/// </summary>
		public float damageScale = 1f;


		public AttackBase( CharacterBase character ) {
			this.character = character;
		}


		//
		// Methods
		//

		/// <summary>
		/// 攻撃を実行する
		/// </summary>
		/// <param name="target">CharacterBase `SufferDamage` のpreExcuteに渡される CharacterBase型の攻撃対象キャラクター</param>
		/// <param name="onBefore">攻撃前に実行する処理</param>
		/// <param name="onAfter">攻撃後に実行する処理</param>
		public void Attack( CharacterBase target, UnityAction<CharacterBase> onBefore, UnityAction<CharacterBase> onAfter ) {
			var logger = SingletonMonoBehaviour<Jalrebex.Utility.Logger>.Instance;

			if ( !IsAttackHit( target ) ) {
				// [GameScene] PlayerName couldn't hit the attack!
				logger.Info( string.Format( Const.LOG_PLAYER_ATTACK_NOT_HIT, character.CharacterName ) );
				SingletonMonoBehaviour<SoundManager>.Instance.PlaySe( SeType.MISS );
				return;
			}

			onBefore.Invoke( target );

			var isCritical = IsCritical();
			var damage = CalculateDamage( target, isCritical );

			var templete = Const.LOG_PLAYER_ATTACK_HIT;
			if ( isCritical ) {
				templete = Const.LOG_PLAYER_ATTACK_CRIT;
			}
			// [GameScene] PlayerName sufferd SelectedEnemyName's attack! 10 damage!
			logger.Info( string.Format( templete, character.CharacterName, target.CharacterName, damage ) );
			SingletonMonoBehaviour<SoundManager>.Instance.PlaySe( SeType.ATTACK );

			target.SufferDamage( character, damage, isCritical );
			damageScale = 1f;

			onAfter.Invoke( target );
		}

		/// <summary>
		/// ダメージ量を計算する
		/// </summary>
		/// <param name="target">攻撃されるキャラクター</param>
		/// <param name="isCritical">渡されたCharacterが攻撃を行うとき、クリティカルしたかどうか</param>
		/// <returns>計算されたダメージ量</returns>
		protected int CalculateDamage( CharacterBase target, bool isCritical ) {
			// 攻撃者のステータスを取得
			var atk = character.Atk;
			// 乱数決定
			float random = 1f + UnityEngine.Random.Range( -0.2f, 0.2f );
			float damage = atk * ATK_RATIO * damageScale;
			if ( isCritical ) {
				if ( random < 1f ) {
					random = 1f;
				}
				damage *= 2 * random;
			} else {
				damage *= random;
			}
			var result = Convert.ToInt32( Math.Ceiling( damage ) );
			if ( result > 0 ) {
				return result;
			} else {
				Bugsnag.Notify( new Exception( "Damage is invalid" ), string.Format( "atk: {0}, random: {1}, damage: {2}, isCritical: {3}, result: {4}, damageScale: {5}", atk, random, damage, isCritical, result, damageScale ) );
				return 0;
			}
		}

		/// <summary>
		/// ターゲットに攻撃が当たったか判定する
		/// </summary>
		/// <param name="target">Target.</param>
		/// <returns><c>true</c>, if attack was Hit, <c>false</c> otherwise.</returns>
		protected bool IsAttackHit( CharacterBase target ) {
			var hit = character.Hit;
			var avo = target.Avo;

			var result = hit - avo;
			var roulet = UnityEngine.Random.Range( 0, 100 );

			return ( roulet < result );
		}

		/// <summary>
		/// 渡されたCharacterがクリティカルを出したかどうか判定する
		/// </summary>
		/// <returns><c>true</c> if is critical.</returns>
		protected bool IsCritical() {
			var roulet = UnityEngine.Random.Range( 0, 100 );
			return ( roulet < character.Cri );
		}
	}
}
