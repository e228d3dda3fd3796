namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 鷹の目スキルの設定
    /// </summary>
    public class HawkEyeSetting : SkillSetting<HawkEye>
    {
    }
}
