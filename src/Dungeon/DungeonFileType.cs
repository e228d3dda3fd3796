namespace Jalrebex.Dungeon
{
	/// <summary>
	/// デバッグで周回数を変えるダンジョン
	/// </summary>
	public enum DungeonFileType
	{
		/// <summary>
		/// FirstDungeon
		/// </summary>
		First,

		/// <summary>
		/// LastDungeon
		/// </summary>
		Last
	}
}
