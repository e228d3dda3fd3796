using Jalrebex.Utility;
using Jalrebex.Sound;

namespace Jalrebex.Character.Skill
{
	[SkillName("状態異常攻撃")]
	[System.Serializable]
	public class StatusAilmentAttack : SkillBase
	{
		[UnityEngine.SerializeField] private StatusAilment.AilmentType ailmentType;
		[UnityEngine.SerializeField] private int probability = 20;
		[UnityEngine.SerializeField] private int turnCount = 1;
		[UnityEngine.SerializeField] private int effectSize;
		protected override void OnAfterSufferDamage(Character.CharacterBase target, int damage)
		{
			var ailment = GetAilment(target);
			if (ailment == null) { return; }
			if (this.probability > UnityEngine.Random.Range(0, 100))
			{
				SoundManager.Instance.PlaySe(SeType.SKILL, 3);
				target.SufferStatusAilment(ailment);
			}
		}

		private StatusAilment.StatusAilmentBase GetAilment(Character.CharacterBase target)
		{
			switch(this.ailmentType) {
				case StatusAilment.AilmentType.Paralysis: return new StatusAilment.ParalysisAilment(target, this.turnCount, effectSize);
				case StatusAilment.AilmentType.MissSwing: return new StatusAilment.MissSwingAilment(target, this.turnCount, effectSize);
				case StatusAilment.AilmentType.Bind: return new StatusAilment.BindAilment(target, this.turnCount, effectSize);
				case StatusAilment.AilmentType.Blind: return new StatusAilment.BlindnessAliment(target, this.turnCount, effectSize);
				case StatusAilment.AilmentType.Poison: return new StatusAilment.PoisonAilment(target, this.turnCount, effectSize);
			}
			return null;
		}
	}
}
