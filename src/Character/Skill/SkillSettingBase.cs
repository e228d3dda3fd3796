/*
 * Non-generic base, so lot settings can list skill settings of any skill type.
 */
using UnityEngine;

namespace Jalrebex.Character.Skill
{
	public abstract class SkillSettingBase : ScriptableObject
	{
		public abstract SkillBase GetSkill();
	}
}
