using Jalrebex.Utility;

namespace Jalrebex.Character.Skill
{
	[System.Serializable]
	public class SelfLimitedStatusEffectAttack : SkillBase
	{
		[UnityEngine.SerializeField] private Status.StatusType statusType;
		[UnityEngine.SerializeField] private int probability = 20;
		[UnityEngine.SerializeField] private int turnCount = 1;
		[UnityEngine.SerializeField] private int effectSize = 10;
		[UnityEngine.SerializeField] private string effectName = string.Empty;

		protected override void OnAfterAttack(CharacterBase _target)
		{
			var limitedEffect = new LimitedStatusEffect(turnCount, effectSize, statusType, effectName);
			if (probability > UnityEngine.Random.Range(0, 100))
			{
				logger.Info(string.Format(Const.LOG_SKILL_SELF_STATUS_EFFECT_ATTACK, skillName, character.CharacterName, statusType.StatusName()));
				character.SufferLimitedStatusEffect(limitedEffect);
			}
		}
	}
}
