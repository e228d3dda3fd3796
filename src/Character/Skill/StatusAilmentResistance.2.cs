namespace Jalrebex.Character.Skill
{
	[SkillName("状態異常耐性")]
	[System.Serializable]
	public class StatusAilmentResistance : SkillBase
	{
		[UnityEngine.SerializeField] protected StatusAilment.AilmentType ailmentType;
		public override void OnEquipSkill(CharacterBase character)
		{
			character.ailmentResistance[this.ailmentType] = true;
		}
	}
}
