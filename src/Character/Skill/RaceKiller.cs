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
        private string raceName;

        /// <summary>
        /// ダメージ倍率
        /// </summary>
        [SerializeField]
        private float magnification = 3f;
        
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
            if (target.Race(raceName))
            {
                if(skillName != string.Empty)
                {
                    logger.Info(string.Format(Utility.Const.LOG_SKILL_ATTACK, skillName));
                }
                character.ChangeDamageScale(magnification);
            }
        }

    }
}
