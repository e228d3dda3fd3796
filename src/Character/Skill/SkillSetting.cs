/*
 * Asset wrapper that stores one serialized skill of type T and returns that same instance from
 * GetSkill.
 */
using UnityEngine;

namespace Jalrebex.Character.Skill
{
	[System.Serializable]
	public class SkillSetting<T> : SkillSettingBase where T : SkillBase
	{
		[SerializeField] private T skill;

		public override SkillBase GetSkill()
		{
			return this.skill;
		}
	}
}
