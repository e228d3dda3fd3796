namespace Jalrebex.Character.Skill
{
	[SkillName("ステータスボーナス")]
	[System.Serializable]
	public class StatusBonus : SkillBase
	{
		[UnityEngine.SerializeField] private Status.StatusType statusType;
		[UnityEngine.SerializeField] private Status.ChangeType changeType;
		[UnityEngine.SerializeField] private int effectSize = 1;

		public override void OnEquipSkill(CharacterBase character)
		{
			base.OnEquipSkill(character);
			character.ChangeStatusBonus(statusType, changeType, effectSize);
		}
	}
}
