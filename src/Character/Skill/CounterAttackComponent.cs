namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// カウンタースキルのコンポーネント
    /// </summary>
    public class CounterAttackComponent : SkillComponent<CounterAttack>
    {
    }
}
