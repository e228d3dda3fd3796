/*
 * Heals the attacker by a percentage of the damage dealt. OnBeforeAttack subscribes BloodSuck to
 * the target's OnAfterDamage, and OnAfterAttack removes it again. The heal therefore fires only
 * for damage taken while this skill's attack is in progress.
 */
using Jalrebex.Sound;
using Jalrebex.Utility;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 吸血スキル
    /// </summary>
    [Serializable]
    [SkillName("吸血")]
    public class BloodSucker : SkillBase
    {
        /// <summary>
        /// 吸血最大値
        /// </summary>
        [SerializeField]
        private int effectSize = 20;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public BloodSucker() : base()
        {

        }

        #region ActionMethod

        /// <summary>
        /// 攻撃前に吸血メソッドの登録
        /// </summary>
        /// <param name="target">攻撃対象</param>
        protected override void OnBeforeAttack(CharacterBase target)
        {
            // ダメージを受けた時に吸血イベント発動
            target.OnAfterDamage += BloodSuck;
        }

        /// <summary>
        /// 攻撃後に吸血メソッドの削除
        /// </summary>
        /// <param name="target">攻撃対象</param>
        protected override void OnAfterAttack(CharacterBase target)
        {
            // 吸血イベント削除
            target.OnAfterDamage -= BloodSuck;
        }

        /// <summary>
        /// 吸血
        /// </summary>
        /// <param name="attacker">攻撃者</param>
        /// <param name="damage">ダメージ量</param>
        protected void BloodSuck(CharacterBase attacker, int damage)
        {
            // ダメージのeffectSize%だけ回復する
            int point = Mathf.CeilToInt(damage * (effectSize / 100f));
            // Example: effectSize 20 and damage 7 give 7 × 0.2 = 1.4, rounded up to 2. Any
            // positive damage heals at least 1, and 0 damage heals 0 but still plays the sound and
            // writes the log.
            attacker.Heal(point);

            // The skill sound effect plays on every heal, with the same argument the other skills
            // pass.
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);
            // The log reports the healed amount computed above.
            logger.Info(string.Format(Const.LOG_SKILL_BLOODSUCKER, point));
        }
        #endregion
    }
}
