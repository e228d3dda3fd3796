namespace Jalrebex.Dungeon
{
	/// <summary>
	/// ダンジョンモード
	/// </summary>
	public enum DungeonMode
	{
		/// <summary>
		/// 通常モード
		/// </summary>
		Normal,

		/// <summary>
		/// 挑戦モード
		/// </summary>
		Challenge
	}
}
