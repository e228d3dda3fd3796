using System;

namespace Jalrebex.Sound
{
	/// <summary>
	/// BGMの種類
	/// </summary>
	[System.Serializable]
	public enum BgmType
	{
		/// <summary>
		/// タイトル
		/// </summary>
		TITLE,

		/// <summary>
		/// ダンジョン選択
		/// </summary>
		DUNGEON_SELECT,

		/// <summary>
		/// ダンジョン
		/// </summary>
		DUNGEON,

		/// <summary>
		/// BOSS
		/// </summary>
		BOSS,

		/// <summary>
		/// ゲームオーバー
		/// </summary>
		GAME_OVER,

		/// <summary>
		/// クリア
		/// </summary>
		CLEAR,
	}
}
