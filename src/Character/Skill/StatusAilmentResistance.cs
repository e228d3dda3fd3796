/*
 * Registers resistance to one ailment type on the equipping character by setting that type's flag
 * in ailmentResistance.
 */
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常耐性スキル
    /// </summary>
    [Serializable]
    [SkillName("状態異常耐性")]
    public class StatusAilmentResistance : SkillBase
    {
        /// <summary>
        /// 耐性効果の種別
        /// </summary>
        [SerializeField]
        protected StatusAilment.AilmentType ailmentType;
        
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public StatusAilmentResistance() : base()
        {
        }

        #region ActionMethod

        /// <summary>
        /// スキルを装備した時に呼ばれるメソッド
        /// 状態以上耐性に状態異常の種別を登録する
        /// </summary>
        /// <param name="character">装備したキャラクター</param>
        public override void OnEquipSkill(CharacterBase character)
        {
            // The assignment uses the indexer, so a duplicate skill of the same type keeps the
            // flag true rather than failing.
            character.ailmentResistance[ailmentType] = true;
        }
        #endregion
    }
}
