namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ステータス低下耐性スキルの設定
    /// </summary>
    public class LimitedStatusEffectResistanceSetting : SkillSetting<LimitedStatusEffectResistance>
    {
    }
}
