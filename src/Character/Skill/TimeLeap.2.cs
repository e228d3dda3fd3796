using System.Collections.Generic;
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using Jalrebex.Item;

namespace Jalrebex.Character.Skill
{
	[SkillName("時間遡行")]
	[System.Serializable]
	public class TimeLeap : SkillBase
	{
		public override void OnEquipSkill(CharacterBase character)
		{
			character.OnBeforeDead += UseTimeLeap;
			character.DisableDead();
		}

		private void UseTimeLeap()
		{
			character.RemoveSkill(this);
			SingletonMonoBehaviour<SettingPool>.Instance.skillList.Remove(this);
			character.Dispose();
			SingletonMonoBehaviour<Inventory>.Instance.DisableAll();
			SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_PLAYER_DEAD, character.CharacterName));
			SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_SKILL_TIME_LEAP, SkillName));
			SingletonMonoBehaviour<DungeonManager>.Instance.RegenerateFloorByTimeLeap();
		}
	}
}
