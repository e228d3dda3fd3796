/*
 * Adds a fixed number of points to the critical stat of the skill's character when the skill is
 * equipped.
 */
using Jalrebex.Dungeon;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 鷹の目スキル
    /// </summary>
    [Serializable]
    [SkillName("鷹の目")]
    public class HawkEye : SkillBase
    {
        /// <summary>
        /// クリティカル率の上昇値
        /// </summary>
        [SerializeField]
        private int effectSize = 3;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public HawkEye() : base()
        {
        }

        #region ActionMethod
        /// <summary>
        /// スキル装備時に呼ばれるメソッド
        /// </summary>
        /// <param name="character">装備したキャラクター</param>
        public override void OnEquipSkill(CharacterBase character)
        {
            // The base equip logic runs first.
            base.OnEquipSkill(character);
            // The bonus is a point change rather than a rate, so the default effectSize of 3 adds
            // 3 to CRI.
            character.ChangeStatusBonus(Status.StatusType.CRI, Status.ChangeType.POINT, effectSize);
        }
        #endregion

    }
}
