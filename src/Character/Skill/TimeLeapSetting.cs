namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// タイムリープスキルの設定
    /// </summary>
    public class TimeLeapSetting : SkillSetting<TimeLeap>
    {
    }
}
