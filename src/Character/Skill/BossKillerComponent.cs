namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// ボスキラースキルのコンポーネント
    /// </summary>
    public class BossKillerComponent : SkillComponent<BossKiller>
    {
    }
}
