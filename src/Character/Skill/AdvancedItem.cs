using Jalrebex.Item;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// アイテム強化スキル
    /// </summary>
    [Serializable]
    [SkillName("アイテム強化")]
    public class AdvancedItem : SkillBase
    {
        /// <summary>
        /// 効果対象になるアイテム種別
        /// </summary>
        [SerializeField]
        protected ItemKind kind;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public AdvancedItem() : base()
        {

        }

        #region ActionMethod
        /// <summary>
        /// スキル装備時に呼ばれるメソッド
        /// 強化できるアイテムを陣営中に指定する
        /// </summary>
        /// <param name="character">装備したキャラクター</param>
        public override void OnEquipSkill(CharacterBase character)
        {
            // 陣営に使用可能な対象を追加する
            character.advancedEffectRange[kind] = true;
        }
        #endregion
    }
}
