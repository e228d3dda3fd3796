/*
 * In Awake, hands a skill of type T to the CharacterComponent on the same object, creating a new T
 * when none is serialized.
 */
namespace Jalrebex.Character.Skill
{
	public class SkillComponent<T> : UnityEngine.MonoBehaviour where T : SkillBase, new()
	{
		[UnityEngine.SerializeField] private T skill;
		private void Awake()
		{
			if (this.skill == null) { this.skill = new T(); }
			this.gameObject.GetComponent<CharacterComponent>()
							.AddSkill(this.skill);
		}
	}
}
