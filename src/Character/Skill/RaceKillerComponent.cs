namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 種族キラースキルのコンポーネント
    /// </summary>
    public class RaceKillerComponent : SkillComponent<RaceKiller>
    {
    }
}
