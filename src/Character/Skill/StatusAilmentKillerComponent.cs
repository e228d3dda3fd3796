namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常キラースキルのコンポーネント
    /// </summary>
    public class StatusAilmentKillerComponent : SkillComponent<StatusAilmentKiller>
    {
    }
}
