/*
 * Asset holding the ordered list of lot settings that SkillLotLoader turns into lots.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
	[System.Serializable]
	public class SkillLotList : ScriptableObject
	{
		[SerializeField] private List<SkillLotSetting> skillLotSettings = new List<SkillLotSetting>();
		public List<SkillLotSetting> Settings { get { return this.skillLotSettings; } }
	}
}
