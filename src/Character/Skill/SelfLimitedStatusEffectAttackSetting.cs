namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 自己ステータス低下スキルの設定
    /// </summary>
    public class SelfLimitedStatusEffectAttackSetting : SkillSetting<SelfLimitedStatusEffectAttack>
    {
    }
}
