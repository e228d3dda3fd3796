namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// アイテム強化スキルのコンポーネント
    /// </summary>
    public class AdvancedItemComponent : SkillComponent<AdvancedItem>
    {
    }
}
