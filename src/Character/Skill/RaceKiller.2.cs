using Jalrebex.Utility;
using Jalrebex.Sound;

namespace Jalrebex.Character.Skill
{
	[SkillName("種族キラー")]
	[System.Serializable]
	public class RaceKiller : SkillBase
	{
		[UnityEngine.SerializeField] public string targetName = "アンデッド";
		[UnityEngine.SerializeField] public int changeDamageScale = 50;
		protected override void OnBeforeAttack(Character.CharacterBase target)
		{
			if (target.RaceNames.Contains(targetName))
            {
                if (skillName != string.Empty)
                {
                    SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_SKILL_ATTACK, skillName));
                }
            	SoundManager.Instance.PlaySe(SeType.SKILL, 3);
            	this.character.ChangeDamageScale(this.changeDamageScale / 100f);
            }
		}
	}
}
