using System;
using UnityEngine;

namespace Jalrebex.Character.StatusAilment
{
	/// <summary>
	/// 状態異常の種類
	/// </summary>
	[Serializable]
	public enum AilmentType
	{
		/// <summary>
		/// 麻痺
		/// </summary>
		[AilmentAttribute("麻痺")]
		Paralysis,

		/// <summary>
		/// 空振り
		/// </summary>
		[AilmentAttribute("空振り")]
		MissSwing,

		/// <summary>
		/// 束縛
		/// </summary>
		[AilmentAttribute("束縛")]
		Bind,

		/// <summary>
		/// 暗闇
		/// </summary>
		[AilmentAttribute("暗黒")]
		Blind,

		/// <summary>
		/// 毒
		/// </summary>
		[AilmentAttribute("毒")]
		Poison,
	}
}
