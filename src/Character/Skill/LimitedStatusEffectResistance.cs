/*
 * Registers resistance to one stat type's timed changes on the equipping character by setting that
 * type's flag in limitedResistance.
 */
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ステータス低下耐性スキル
    /// </summary>
    [Serializable]
    [SkillName("ステータス低下耐性")]
    public class LimitedStatusEffectResistance : SkillBase
    {
        /// <summary>
        /// 無効化するステータスの種別
        /// </summary>
        [SerializeField]
        protected Status.StatusType statusType;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public LimitedStatusEffectResistance() : base()
        {
        }

        #region ActionMethod

        /// <summary>
        /// スキルを装備した時に呼ばれるメソッド
        /// ステータス低下耐性にステータスの種別を登録する
        /// </summary>
        /// <param name="character">装備したキャラクター</param>
        public override void OnEquipSkill(CharacterBase character)
        {
            // The flag is set by indexer, so equipping two of these for the same type still leaves
            // a single true entry.
            character.limitedResistance[statusType] = true;
        }
        #endregion
    }
}
