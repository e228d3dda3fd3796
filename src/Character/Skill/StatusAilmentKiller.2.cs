using System.Linq;
using Jalrebex.Utility;

namespace Jalrebex.Character.Skill
{
	[SkillName("状態異常キラー")]
	[System.Serializable]
	public class StatusAilmentKiller : SkillBase
	{
		[UnityEngine.SerializeField] public StatusAilment.AilmentType ailmentType;
		[UnityEngine.SerializeField] public int changeDamageScale = 50;
		protected override void OnBeforeAttack(CharacterBase target)
		{
			var ailmentTypes = target.ailmentList.Select(a => a.AilmentType()).ToList();
			if (ailmentTypes.Contains(this.ailmentType)) {
				if (skillName != string.Empty)
				{
					SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_SKILL_ATTACK, skillName));
				}
				this.character.ChangeDamageScale(this.changeDamageScale / 100f);
			}
		}
	}
}
