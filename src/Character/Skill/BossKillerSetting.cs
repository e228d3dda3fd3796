namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ボスキラースキルの設定
    /// </summary>
    public class BossKillerSetting : SkillSetting<BossKiller>
    {
    }
}
