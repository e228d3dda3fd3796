namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常攻撃スキルの設定
    /// </summary>
    public class StatusAilmentAttackSetting : SkillSetting<StatusAilmentAttack>
    {
    }
}
