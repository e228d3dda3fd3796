namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 吸血スキルの設定
    /// </summary>
    public class BloodSuckerSetting : SkillSetting<BloodSucker>
    {
    }
}
