using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ステータスボーナス効果クラス
    /// </summary>
    [Serializable]
    [SkillName("ステータスボーナス")]
    public class StatusBonus : SkillBase
    {
        /// <summary>
        /// ステータスの種別
        /// </summary>
        [SerializeField]
        private Status.StatusType statusType;

        /// <summary>
        /// ボーナスの種別
        /// </summary>
        [SerializeField]
        private Status.ChangeType changeType;

        /// <summary>
        /// 値
        /// </summary>
        [SerializeField]
        private int value;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public StatusBonus() : base()
        {
        }

        /// <summary>
        /// 装備時に呼ばれるメソッド
        /// </summary>
        /// <param name="character">装備したキャラクター</param>
        public override void OnEquipSkill(CharacterBase character)
        {
            base.OnEquipSkill(character);
            character.ChangeStatusBonus(statusType, changeType, value);
        }
    }
}
