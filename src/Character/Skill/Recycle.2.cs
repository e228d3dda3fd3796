using Jalrebex.Item;

namespace Jalrebex.Character.Skill
{
	[SkillName("リサイクル")]
	[System.Serializable]
	public class Recycle : SkillBase
	{
		[UnityEngine.SerializeField] protected ItemKind kind;
		[UnityEngine.SerializeField] protected int probability;
		public override void OnEquipSkill(CharacterBase character)
		{
			character.recycleList[this.kind] += this.probability;
		}
	}
}
