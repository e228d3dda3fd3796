namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常カウンタースキルのコンポーネント
    /// </summary>
    public class CounterAilmentAttackComponent : SkillComponent<CounterAilmentAttack>
    {
    }
}
