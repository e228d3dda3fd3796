namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ステータス変化攻撃スキルのコンポーネント
    /// </summary>
    public class LimitedStatusEffectAttackComponent : SkillComponent<LimitedStatusEffectAttack>
    {
    }
}
