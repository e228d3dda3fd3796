namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 吸血スキルのコンポーネント
    /// </summary>
    public class BloodSuckerComponent : SkillComponent<BloodSucker>
    {
    }
}
