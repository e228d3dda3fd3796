namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常耐性スキルの設定
    /// </summary>
    public class StatusAilmentResistanceSetting : SkillSetting<StatusAilmentResistance>
    {
    }
}
