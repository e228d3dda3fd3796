namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// リユーススキルの設定
    /// </summary>
    public class RecycleSetting : SkillSetting<Recycle>
    {
    }
}
