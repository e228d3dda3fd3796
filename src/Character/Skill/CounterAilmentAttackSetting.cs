namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常カウンタースキルの設定
    /// </summary>
    public class CounterAilmentAttackSetting : SkillSetting<CounterAilmentAttack>
    {
    }
}
