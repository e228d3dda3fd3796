/*
 * Serializable ranking records. RankingData wraps an array of RankingContent, each tagged with a
 * dungeon name and mode and carrying its own array of RankingNode entries with user name, clear
 * time, floor reached and rank.
 */
using Jalrebex.Dungeon;
using System;


namespace Jalrebex.Ranking
{
	/// <summary>
	/// ランキング情報
	/// </summary>
	[Serializable]
	public struct RankingData
	{
		/// <summary>
		/// As a struct field, this array defaults to null until assigned, so readers should expect
		/// null as well as empty.
		/// </summary>
		public RankingContent[] contents;
	}

	/// <summary>
	/// ダンジョン情報
	/// </summary>
	[Serializable]
	public struct RankingContent
	{
		/// <summary>
		/// 日付
		/// </summary>
		public string date;

		/// <summary>
		/// ダンジョン名
		/// </summary>
		public string dungeonName;

		/// <summary>
		/// ダンジョンモード
		/// </summary>
		public DungeonMode dungeonMode;

		/// <summary>
		/// ランキングデータ
		/// </summary>
		public RankingNode[] nodes;
	}

	/// <summary>
	/// ランキングデータ
	/// </summary>
	[Serializable]
	public struct RankingNode
	{
		/// <summary>
		/// ダンジョン名
		/// </summary>
		public string dungeonName;

		/// <summary>
		/// ダンジョンモード
		/// </summary>
		public DungeonMode dungeonMode;

		/// <summary>
		/// ユーザー名
		/// </summary>
		public string userName;

		/// <summary>
		/// クリア日時 (JsonUtility は DateTime を書かないので Ticks で持つ)
		/// </summary>
		public long clearedTicks;
		public DateTime clearedDate { get { return new DateTime(clearedTicks); } set { clearedTicks = value.Ticks; } }

		/// <summary>
		/// クリアしたフロア
		/// </summary>
		public long clearedRound;

		/// <summary>
		/// 順位
		/// </summary>
		public long order;
	}
}
