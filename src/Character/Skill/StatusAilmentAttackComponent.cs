namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常攻撃スキルのコンポーネント
    /// </summary>
    public class StatusAilmentAttackComponent : SkillComponent<StatusAilmentAttack>
    {
    }
}
