namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ステータスボーナススキルの設定
    /// </summary>
    public class StatusBonusSetting : SkillSetting<StatusBonus>
    {
    }
}
