namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 鷹の目スキルのコンポーネント
    /// </summary>
    public class HawkEyeComponent : SkillComponent<HawkEye>
    {
    }
}
