/*
 * After the skill's character deals damage, applies a timed status change to the target with a
 * chance of probability percent. Stat type, strength, duration and effect name come from the
 * serialized fields.
 */
using Jalrebex.Sound;
using Jalrebex.Utility;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ステータス低下攻撃スキル
    /// </summary>
    [Serializable]
    [SkillName("ステータス変化攻撃")]
    public class LimitedStatusEffectAttack : SkillBase
    {
        /// <summary>
        /// ステータスの種別
        /// </summary>
        [SerializeField]
        private Status.StatusType statusType;

        /// <summary>
        /// 発生確率
        /// </summary>
        [SerializeField]
        private int probability = 20;

        /// <summary>
        /// ステータス変化の効果時間
        /// </summary>
        [SerializeField]
        private int turnCount = 1;

        /// <summary>
        /// ステータス低下量
        /// </summary>
        [SerializeField]
        private int effectSize = 10;

        /// <summary>
        /// 効果名
        /// </summary>
        [SerializeField]
        private string effectName = string.Empty;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public LimitedStatusEffectAttack() : base()
        {
        }

        #region ActionMethod

        /// <summary>
        /// ダメージを与えた際のイベント
        /// ステータス低下イベントを確率で起こす
        /// </summary>
        /// <param name="target">対象のキャラクタ</param>
        /// <param name="damage">与えたダメージ</param>
        protected override void OnAfterSufferDamage(CharacterBase target, int damage)
        {
            // スキルの設定を元にステータス延長効果インスタンス
            LimitedStatusEffect effect = new LimitedStatusEffect(turnCount, effectSize, statusType, effectName);

            // The effect instance is built before this roll, on every hit. Values 0 to 99 below
            // probability pass, so 20 succeeds on 20 of 100.
            if (probability > UnityEngine.Random.Range(0, 100))
            {
                // The log names the skill, the target and the affected stat's display name.
                logger.Info(string.Format(Const.LOG_SKILL_STATUS_EFFECT_ATTACK, skillName, target.CharacterName, statusType.StatusName()));
                // The effect goes to the damaged target, not to the skill's character.
                target.SufferLimitedStatusEffect(effect);
            }
        }
        #endregion
    }
}
