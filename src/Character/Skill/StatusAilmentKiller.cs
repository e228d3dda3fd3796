/*
 * Raises the damage multiplier of the skill's character before an attack when the target currently
 * has an ailment of the configured type. Otherwise the attack is left unchanged.
 */
using Jalrebex.Character.StatusAilment;
using Jalrebex.Sound;
using Jalrebex.Utility;
using System;
using System.Linq;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常キラースキル
    /// </summary>
    [Serializable]
    [SkillName("状態異常キラー")]
    public class StatusAilmentKiller : SkillBase
    {
        /// <summary>
        /// 効果タイプ
        /// </summary>
        [SerializeField]
        private AilmentType ailmentType;

        /// <summary>
        /// ダメージ増加率
        /// </summary>
        [SerializeField]
        public int changeDamageScale = 50;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public StatusAilmentKiller() : base()
        {
        }

        #region ActionMethod

        /// <summary>
        /// 攻撃対象の状態異常種別が一致していたらダメージを増加させる
        /// </summary>
        /// <param name="target">攻撃対象</param>
        protected override void OnBeforeAttack(CharacterBase target)
        {
            // 対象の状態異常になっていないなら処理を終了する。
            if (!target.ailmentList.Select(a => a.AilmentType()).Contains(ailmentType))
            {
                // A target without a matching ailment gets no log, no sound and no multiplier
                // change.
                return;
            }
            // The log is written only for a named skill.
            if (skillName != string.Empty)
            {
                logger.Info(string.Format(Const.LOG_SKILL_ATTACK, skillName));
            }

            // After the sound, 50 is passed to the multiplier change as 0.5.
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);

            // ダメージ倍率をchangeDamageScale%分変更する
            character.ChangeDamageScale(changeDamageScale / 100f);
        }
        #endregion
    }
}
