namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// カウンタースキルの設定
    /// </summary>
    public class CounterAttackSetting : SkillSetting<CounterAttack>
    {
    }
}
