namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ステータス低下耐性スキルのコンポーネント
    /// </summary>
    public class LimitedStatusEffectResistanceComponent : SkillComponent<LimitedStatusEffectResistance>
    {
    }
}
