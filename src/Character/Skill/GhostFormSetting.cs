namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 幽体化スキルの設定
    /// </summary>
    public class GhostFormSetting : SkillSetting<GhostForm>
    {
    }
}
