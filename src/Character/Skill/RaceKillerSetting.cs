namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 種族キラースキルの設定
    /// </summary>
    public class RaceKillerSetting : SkillSetting<RaceKiller>
    {
    }
}
