/*
 * Holds a character's status and a list of skills gathered through AddSkill, and hands every
 * gathered skill to a CharacterBase through EnableCharacter. Skills added after EnableCharacter
 * reach a character only when it is called again, and a second call passes every skill again.
 */
using System.Collections.Generic;
using Jalrebex.Character.Skill;
using UnityEngine;

namespace Jalrebex.Character
{
    /// <summary>
    /// キャラクター
    /// </summary>
    public class CharacterComponent : MonoBehaviour
    {
    	/// <summary>
    	/// ステータス
    	/// </summary>
        [SerializeField]
        public Status status = new Status();

        /// <summary>
        /// キャラクターに渡すスキル
        /// </summary>
        private List<SkillBase> skills = new List<SkillBase>();

        public Status Status
        {
            get { return status; }
        }

        /// <summary>
        /// スキルの追加 (SkillComponentから呼ばれる)
        /// </summary>
        public void AddSkill(SkillBase skill)
        {
            skills.Add(skill);
        }

        /// <summary>
        /// キャラクターにスキルを渡す
        /// </summary>
        public void EnableCharacter(CharacterBase character)
        {
            skills.ForEach(character.AddSkill);
        }
    }
}
