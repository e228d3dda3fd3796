/*
 * Asset describing one lot: its rarity, draw weight, the skill settings it holds, and whether boss
 * floors may draw from it.
 */
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
	[System.Serializable]
	public class SkillLotSetting : ScriptableObject
	{
		[SerializeField] private SkillRarity rarity;
		[SerializeField] private int weight;
		[SerializeField] private List<SkillSettingBase> skillList = new List<SkillSettingBase>();
		[SerializeField] private bool isBossLot = true;

		public bool IsBossLot { get { return this.isBossLot; } }
		public SkillRarity Rarity { get { return this.rarity; } }
		public int Weight { get { return this.weight; } }

		/// <summary>
		/// Builds a new list from each setting's GetSkill. Removing skills from the lot therefore
		/// leaves this asset's list intact, though the skill objects themselves are shared.
		/// </summary>
		public SkillLotItem ToLotItem()
		{
			return new SkillLotItem(rarity, weight, skillList.Select(s => s.GetSkill())
															 .ToList(),
								    isBossLot);
		}
	}
}
