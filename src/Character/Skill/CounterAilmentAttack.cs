/*
 * Counter-applies a status ailment to an attacker after the skill's character takes damage. The
 * configured type selects one of five ailment classes, built with the configured turn count and
 * strength. It is applied with a chance of probability percent.
 */
using Jalrebex.Character.StatusAilment;
using Jalrebex.Sound;
using Jalrebex.Utility;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常カウンタースキル
    /// </summary>
    [Serializable]
    [SkillName("状態異常カウンター")]
    public class CounterAilmentAttack : SkillBase
    {
        /// <summary>
        /// 自身が受ける状態異常の種別
        /// </summary>
        [SerializeField]
        private AilmentType ailmentType;

        /// <summary>
        /// 状態異常の効果サイズ
        /// </summary>
        [SerializeField]
        private int effectSize;

        /// <summary>
        /// 状態異常が発生する確率
        /// </summary>
        [SerializeField]
        private int probability = 20;

        /// <summary>
        /// 状態異常の持続時間
        /// </summary>
        [SerializeField]
        private int turnCount = 1;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public CounterAilmentAttack() : base()
        {
        }

        #region ActionMethod
        /// <summary>
        /// 通常攻撃を受けた時のメソッド
        /// </summary>
        /// <param name="attacker">攻撃者</param>
        /// <param name="damage">ダメージ量</param>
        protected override void OnAfterDamage(CharacterBase attacker, int damage)
        {
            // A new ailment instance is built on every hit, before the chance roll, whether or not
            // it ends up applied.
            StatusAilmentBase ailment = GetAilment(attacker);

            // nullなら処理を終了する。
            if (ailment == null)
            {
                // A type outside the five handled cases makes the skill do nothing.
                return;
            }

            // 確率で状態異常を発動させる
            if (probability > UnityEngine.Random.Range(0, 100))
            {
                // This runs when Random.Range(0, 100), an integer from 0 to 99, is below
                // probability. So 20 succeeds 20 times in 100, 0 never succeeds, and 100 or more
                // always does.
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);
                // The log line uses the skill's display name.
                logger.Info(string.Format(Const.LOG_SKILL_COUNTER_AILMENT, SkillName));
                // The ailment targets the attacker, since it was built with the attacker passed
                // into GetAilment.
                attacker.SufferStatusAilment(ailment);
            }
        }

        /// <summary>
        /// AilemntTypeから対象の状態異常インスタンスを作る
        /// </summary>
        /// <param name="target">攻撃対象</param>
        /// <returns>状態異常インスタンス</returns>
        private StatusAilmentBase GetAilment(CharacterBase target)
        {
            // The five cases map the type to its class; each receives the same turn count and
            // effect size.
            switch (ailmentType)
            {
                case AilmentType.Paralysis:
                    return new ParalysisAilment(target, turnCount, effectSize);
                case AilmentType.MissSwing:
                    return new MissSwingAilment(target, turnCount, effectSize);
                case AilmentType.Bind:
                    return new BindAilment(target, turnCount, effectSize);
                case AilmentType.Blind:
                    return new BlindnessAliment(target, turnCount, effectSize);
                case AilmentType.Poison:
                    return new PoisonAilment(target, turnCount, effectSize);
            }
            // Unhandled types return null, which the caller treats as no effect.
            return null;
        }
        #endregion
    }
}
