/*
 * Raises the damage multiplier of the skill's character before attacking a target whose race names
 * include targetName. The match is an exact string comparison.
 */
using Jalrebex.Sound;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 種族キラースキル
    /// </summary>
    [Serializable]
    [SkillName("種族キラー")]
    public class RaceKiller : SkillBase
    {
        /// <summary>
        /// 対象の種族名
        /// </summary>
        [SerializeField]
        public string targetName = "アンデッド";

        /// <summary>
        /// ダメージ増加率
        /// </summary>
        [SerializeField]
        public int changeDamageScale = 50;
        
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public RaceKiller() : base()
        {

        }

        /// <summary>
        /// 攻撃対象の種族が指定した種族と一致するならダメージを倍増させる
        /// </summary>
        /// <param name="target">対象キャラクタ</param>
        protected override void OnBeforeAttack(CharacterBase target)
        {
            // The name must exactly match one of the names the target gained, for example through
            // Race skills.
            if (target.RaceNames.Contains(targetName))
            {
                // The log line is written only when the skill has a name.
                if(skillName != string.Empty)
                {
                    logger.Info(string.Format(Utility.Const.LOG_SKILL_ATTACK, skillName));
                }
                // The sound plays on every match, even when no log line is written.
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);
                // Example: 50 is passed as 0.5.
                character.ChangeDamageScale(changeDamageScale / 100f);
            }
        }

    }
}
