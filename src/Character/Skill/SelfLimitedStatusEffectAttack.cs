/*
 * After the skill's character attacks, a random roll may apply a timed status change to that same
 * character. Type, strength, duration and name are serialized fields.
 */
using Jalrebex.Sound;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 自分にステータス低下攻撃が飛んでくるスキル
    /// </summary>
    [System.Serializable]
    public class SelfLimitedStatusEffectAttack : SkillBase
    {
        /// <summary>
        /// ステータスの種別
        /// </summary>
        [SerializeField]
        private Status.StatusType statusType;

        /// <summary>
        /// 効果値のサイズ
        /// </summary>
        [SerializeField]
        private int effectSize = 10;

        /// <summary>
        /// 発生確率
        /// </summary>
        [SerializeField]
        private int probability = 20;

        /// <summary>
        /// 持続期間
        /// </summary>
        [SerializeField]
        private int turnCount = 1;

        /// <summary>
        /// 効果名
        /// </summary>
        [SerializeField]
        private string effectName = string.Empty;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public SelfLimitedStatusEffectAttack() : base()
        {
        }

        /// <summary>
        /// 攻撃対象の攻撃方法からランダムにステータス低下攻撃を受ける
        /// </summary>
        /// <param name="target">攻撃対象</param>
        protected override void OnAfterAttack(CharacterBase target)
        {
            // The skill exits when the roll is probability or higher, so with 20 only rolls 0 to
            // 19 go on, a 20% chance.
            if (probability <= Random.Range(0, 100)) { return; }

            // 自分が状態異常になる
            LimitedStatusEffect effect = new LimitedStatusEffect(turnCount, effectSize, statusType, effectName);
            
            // The log names the skill, the character's own name and the affected stat.
            logger.Info(string.Format(Const.LOG_SKILL_SELF_STATUS_EFFECT_ATTACK, skillName, character.CharacterName, statusType.StatusName()));
            // The sound plays before the effect is applied.
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);
            // The effect lands on the skill's own character, not on the target passed in.
            character.SufferLimitedStatusEffect(effect);
        }
    }
}
