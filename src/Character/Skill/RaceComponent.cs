namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 種族スキルのコンポーネント
    /// </summary>
    public class RaceComponent : SkillComponent<Race>
    {
    }
}
