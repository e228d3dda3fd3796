namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// リユーススキルのコンポーネント
    /// </summary>
    public class RecycleComponent : SkillComponent<Recycle>
    {
    }
}
