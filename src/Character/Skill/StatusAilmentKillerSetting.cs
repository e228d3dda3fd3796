namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常キラースキルの設定
    /// </summary>
    public class StatusAilmentKillerSetting : SkillSetting<StatusAilmentKiller>
    {
    }
}
