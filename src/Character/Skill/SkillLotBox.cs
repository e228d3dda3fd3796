/*
 * Holds one lot per rarity, loaded from SkillLotLoader, and draws gacha prizes by weighted random
 * choice. Drawing never removes a skill. Pick later removes a chosen non-duplicate skill from its
 * lot, so later draws exclude it.
 */
using System.Linq;
using System.Collections.Generic;

namespace Jalrebex.Character.Skill
{
	public class SkillLotBox
	{
		private Dictionary<SkillRarity, SkillLotItem> lotItems = new Dictionary<SkillRarity, SkillLotItem>();

		// ガチャ用抽選ボックス（ボス専用要素込み）
		public SkillLotBox()
		{
			var items = SingletonMonoBehaviour<SkillLotLoader>.Instance.LoadAll();
			this.lotItems = new Dictionary<SkillRarity, SkillLotItem>();
			// A later setting with the same rarity replaces an earlier one.
			foreach (var item in items) { this.lotItems[item.rarity] = item; }
		}

		public void Pick(GachaPrize prize)
		{
			this.lotItems[prize.Rarity].Pick(prize.Skill);
		}

		public GachaPrize Draw(SkillRarity rarity)
		{
			if (!lotItems.ContainsKey(rarity)) { return null; }
			if (this.lotItems[rarity].IsEmpty()) { return null; }
			return new GachaPrize(rarity, this.lotItems[rarity].Draw());
		}

		public List<GachaPrize> Draw(int count, bool isBossFloor)
		{
			var prizes = new List<GachaPrize>();
			// Passing the growing list keeps one batch free of repeated skills. Null results are
			// dropped, so fewer than count prizes may return.
			for (int i = 0; i < count; i++) { prizes.Add(Draw(prizes, isBossFloor)); }
			return prizes.Where(i => i != null).ToList();
		}

		public GachaPrize Draw(List<GachaPrize> list, bool isBossFloor)
		{
			var items = isBossFloor ? this.lotItems.Where(l => l.Value.isBossLot)
											 .Select(l => l.Value)
											 .ToList()
									: this.lotItems.Values.ToList();
			// 景品に選べるスキルが残っている箱だけから引く (なければ null)
			items = items.Where(item => item.skillList.Any(s => !list.Where(p => p != null).Any(p => p.Skill.Equals(s)))).ToList();

			int total = items.Sum(item => item.weight);
			// Walks the lots, subtracting each weight in turn. With weights 70 and 30 and a roll
			// of 85, the roll fails the first lot, and 85-70=15 falls in the second.
			int random = UnityEngine.Random.Range(0, total);

			foreach (var item in items)
			{
				if (random < item.weight)
				{
					if (item.IsEmpty()) { return Draw(list, isBossFloor); }
					var skill = item.Draw(list);
					if (skill == null) { return Draw(list, isBossFloor); }
					return new GachaPrize(item.rarity, skill);
				}
				random -= item.weight;
			}
			return null;
		}
	}
}
