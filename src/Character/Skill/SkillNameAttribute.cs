/*
 * Gives a skill class the default name that SkillBase.SkillName reads when none is set.
 */
namespace Jalrebex.Character.Skill
{
	public class SkillNameAttribute : System.Attribute
	{
		public string skillName;

		public SkillNameAttribute(string skillName)
		{
			this.skillName = skillName;
		}
	}
}
