namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常耐性スキルのコンポーネント
    /// </summary>
    public class StatusAilmentResistanceComponent : SkillComponent<StatusAilmentResistance>
    {
    }
}
