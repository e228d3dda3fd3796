namespace Jalrebex.Character.Skill
{
	/// <summary>
	/// 各スキルのレアリティ
	/// </summary>
	public enum SkillRarity {
		/// <summary>
		/// 通常
		/// </summary>
		Normal,
		
		/// <summary>
		/// レア
		/// </summary>
		Rare,

		/// <summary>
		/// スーパーレア
		/// </summary>
		SuperRare,
		
		/// <summary>
		/// ウルトラレア
		/// </summary>
		UltraRare,
	}
}
