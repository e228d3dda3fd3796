using Jalrebex.Item;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// リサイクルスキル
    /// </summary>
    [Serializable]
    [SkillName("リサイクル")]
    public class Recycle : SkillBase
    {
        /// <summary>
        /// 対象のアイテムの種類
        /// </summary>
        [SerializeField]
        protected ItemKind kind;

        /// <summary>
        /// 使用したアイテムがなくならない確率
        /// </summary>
        [SerializeField]
        protected int probability;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public Recycle() : base()
        {
        }

        /// <summary>
        /// 装備時に対象のアイテムのリサイクル確率を上げる
        /// </summary>
        /// <param name="character">装備したキャラクター</param>
        public override void OnEquipSkill(CharacterBase character)
        {
            character.recycleList[this.kind] += this.probability;
        }
    }
}
