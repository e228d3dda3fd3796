/*
 * Adds a race name, by default the serialized raceName, to the equipping character so that
 * race-based skills such as RaceKiller can match it.
 */
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// キャラクター種族スキル
    /// </summary>
    [Serializable]
    [SkillName("種族")]
    public class Race : SkillBase
    {
        /// <summary>
        /// キャラクターの種族名
        /// </summary>
        [SerializeField]
        private string raceName = "アンデッド";

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public Race() : base()
        {
        }

        #region ActionMethod
        /// <summary>
        /// 装備時に呼ばれるメソッド
        /// </summary>
        /// <param name="character">装備したキャラクター</param>

        public override void OnEquipSkill(CharacterBase character)
        {
            // The base equip logic runs before the race is added.
            base.OnEquipSkill(character);
            // The name added here is what RaceKiller compares against target.RaceNames.
            character.AddRace(raceName);
        }
        #endregion
    }
}
