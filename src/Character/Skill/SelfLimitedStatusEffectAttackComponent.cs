namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 自己ステータス低下スキルのコンポーネント
    /// </summary>
    public class SelfLimitedStatusEffectAttackComponent : SkillComponent<SelfLimitedStatusEffectAttack>
    {
    }
}
