namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ステータス変化攻撃スキルの設定
    /// </summary>
    public class LimitedStatusEffectAttackSetting : SkillSetting<LimitedStatusEffectAttack>
    {
    }
}
