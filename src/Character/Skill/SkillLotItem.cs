/*
 * One weighted lot of skills for a rarity. Draw picks uniformly among skills not already in a
 * given prize list. Pick removes a skill unless it allows duplicates.
 */
using System.Collections.Generic;
using System.Linq;

namespace Jalrebex.Character.Skill
{
	public class SkillLotItem
	{
		public int weight;
		public SkillRarity rarity;
		public List<SkillBase> skillList;
		public bool isBossLot;

		public SkillLotItem(SkillRarity rarity, int weight, List<SkillBase> skillList, bool isBossLot)
		{
			this.weight = weight;
			this.rarity = rarity;
			this.skillList = skillList;
			this.isBossLot = isBossLot;
		}

		public bool IsEmpty()
		{
			return this.skillList.Count == 0;
		}

		public void Pick(SkillBase skill)
		{
			// Duplicate-allowed skills stay in the list, so they can be drawn again.
			if (!skill.IsDuplicate) { this.skillList.Remove(skill); }
		}

		public SkillBase Draw(List<GachaPrize> list = null)
		{
			if (list == null) { list = new List<GachaPrize>(); }
			if (IsEmpty()) { return null; }
			var rejectSkillList = list.Select(i => i.Skill).ToList();
			var allowSkillList = this.skillList.Where(s => !rejectSkillList.Contains(s)).ToList();
			// Returns null when every remaining skill is already in the list.
			if (allowSkillList.Count() == 0) { return null; }
			return allowSkillList[UnityEngine.Random.Range(0, allowSkillList.Count)];
		}
	}
}
