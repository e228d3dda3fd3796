namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 幽体化スキルのコンポーネント
    /// </summary>
    public class GhostFormComponent : SkillComponent<GhostForm>
    {
    }
}
