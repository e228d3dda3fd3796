/*
 * Raises the damage multiplier of the skill's character before it attacks a boss. Non-boss targets
 * leave the attack unchanged.
 */
using Jalrebex.Sound;
using Jalrebex.Utility;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ボスキラースキル
    /// </summary>
    [Serializable]
    [SkillName("ボスキラー")]
    public class BossKiller : SkillBase
    {
        /// <summary>
        /// ダメージ増加率
        /// </summary>
        [SerializeField]
        public int changeDamageScale = 50;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public BossKiller() : base()
        {
        }

        #region ActionMethod

        /// <summary>
        /// 攻撃対象がボスならダメージを増加させる
        /// </summary>
        /// <param name="target">攻撃対象</param>
        protected override void OnBeforeAttack(CharacterBase target)
        {
            // Nothing happens against non-boss targets, so there is no log, no sound and no change
            // to the multiplier.
            if (target.IsBoss)
            {
                // The log line is written only when the skill has a non-empty name.
                if (skillName != string.Empty)
                {
                    SingletonMonoBehaviour<Utility.Logger>.Instance.Info(string.Format(Const.LOG_SKILL_ATTACK, skillName));
                }

                // After the sound, the multiplier change receives changeDamageScale as a fraction,
                // e.g. 50 becomes 0.5.
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);

                // ダメージ倍率をchangeDamageScale%分変更する
                character.ChangeDamageScale(changeDamageScale / 100f);
            }
        }
        #endregion
    }
}
