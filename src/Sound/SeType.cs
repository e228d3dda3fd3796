using System;
using UnityEngine;

namespace Jalrebex.Sound
{
	/// <summary>
	/// SEの種類
	/// </summary>
	[System.Serializable]
	public enum SeType
	{
		/// <summary>
		/// ボタン決定
		/// </summary>
		BUTTON_POSITIVE,

		/// <summary>
		/// ボタンキャンセル
		/// </summary>
		BUTTON_NEGATIVE,

		/// <summary>
		/// スキル使用音
		/// </summary>
		SKILL,

		/// <summary>
		/// アイテム使用音
		/// </summary>
		USE_ITEM,

		/// <summary>
		/// 攻撃音
		/// </summary>
		ATTACK,

		/// <summary>
		/// ミス音
		/// </summary>
		MISS,

		/// <summary>
		/// タップしたとき
		/// </summary>
		TOUCH_START,
		
		/// <summary>
		/// 上下のボタンを押したとき
		/// </summary>
		BUTTON_CHANGE,
		
		/// <summary>
		/// 始めるボタンを押したとき
		/// </summary>
		PLAY_START,

		/// <summary>
		/// アイテムを拾ったとき
		/// </summary>
		GET_ITEM,

		/// <summary>
		/// 次の階層に下りるとき
		/// </summary>
		NEXT_FLOOR,

		/// <summary>
		/// 壁を掘る
		/// </summary>
		DIG
	}
}
