namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 種族スキルの設定
    /// </summary>
    public class RaceSetting : SkillSetting<Race>
    {
    }
}
