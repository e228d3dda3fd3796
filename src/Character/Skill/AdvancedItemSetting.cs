namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// アイテム強化スキルの設定
    /// </summary>
    public class AdvancedItemSetting : SkillSetting<AdvancedItem>
    {
    }
}
