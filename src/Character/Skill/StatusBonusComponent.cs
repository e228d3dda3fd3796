namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ステータスボーナススキルのコンポーネント
    /// </summary>
    public class StatusBonusComponent : SkillComponent<StatusBonus>
    {
    }
}
