/*
 * Puts the skill's character into ghost state when the skill is equipped; Mover and Player.Move
 * read that flag to allow walking into walls without digging.
 */
using Jalrebex.Dungeon;
using System;
namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 幽体化スキル
    /// </summary>
    [Serializable]
    [SkillName("幽体化")]
    public class GhostForm : SkillBase
    {
        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public GhostForm() : base()
        {
        }

        #region ActionMethod
        /// <summary>
        /// スキル装備した際に呼ばれるメソッド
        /// キャラクターを幽体化状態にする
        /// </summary>
        /// <param name="character">スキルを装備したキャラクター</param>

        public override void OnEquipSkill(CharacterBase character)
        {
            // The base equip logic runs before the flag is set.
            base.OnEquipSkill(character);
            // The flag is only ever set to true here, never cleared.
            character.IsGhost = true;
        }
        #endregion
    }
}
