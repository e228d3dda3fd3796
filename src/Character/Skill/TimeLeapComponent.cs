namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// タイムリープスキルのコンポーネント
    /// </summary>
    public class TimeLeapComponent : SkillComponent<TimeLeap>
    {
    }
}
