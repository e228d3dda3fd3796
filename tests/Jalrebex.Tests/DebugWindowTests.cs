/*
 * Drives the debug window. It shows the player's level, name and status, writes a chosen round
 * count for a tower and mode, sends or updates that tower's record in the local store file, and
 * deletes the saved data. Results and Result read that file afresh on every call.
 */
using System.IO;
using System.Linq;
using System.Text.Json;
using Jalrebex.Play;
using UnityEngine;
using Xunit;

namespace Jalrebex.Tests
{
	public class DebugWindowTests : GameTest
	{
		[Fact]
		public void TheDebugWindowShowsThePlayerAndChangesTheRoundCount()
		{
			PlayerPrefs.SetString("UserName", "Alice");
			Start();
			Do("tap TouchToStart", "tap DebugButton");
			var look = Host.Look();
			Assert.Contains("Canvas/DebugCanvas/PlayerLevelText: 0\n", look);
			Assert.Contains("Canvas/DebugCanvas/PlayerNameText: Alice\n", look);
			Assert.Contains("Canvas/DebugCanvas/PlayerStatusText: +0%\n", look);

			// empty input is ignored; a handler's exception is logged and the game goes on
			Do("pick DebugCanvas/Dungeon 0", "type DebugCanvas/RoundCount ", "tap DebugCanvas/ChangeRoundCount");
			Do("type DebugCanvas/RoundCount abc", "tap DebugCanvas/ChangeRoundCount");
			Assert.Equal(1, PlayerPrefs.GetInt("FirstDungeon_Normal_CurrentRound", 1));
			// Neither input changed the round or wrote a record.
			Assert.False(File.Exists(Results()));

			// N clears: the round after them is N + 1
			Do("type DebugCanvas/RoundCount 3", "tap DebugCanvas/ChangeRoundCount");
			Assert.Contains("PlayerLevelText: 3\n", Host.Look());
			var id = PlayerPrefs.GetString("FirstDungeon_Normal_ObjectId");
			// The record's id is kept in PlayerPrefs, so later changes update the same record.
			Assert.Equal(id, Result(0).GetProperty("objectId").GetString());
			Assert.Equal("FirstDungeon Normal 4 Alice", string.Join(" ", new[] { "DungeonName", "DungeonMode", "ClearedRound", "UserName" }.Select(k => Result(0).GetProperty(k).ToString())));

			// the same record is updated, and sent anew when the store lost it
			Do("type DebugCanvas/RoundCount 5", "tap DebugCanvas/ChangeRoundCount");
			Assert.Equal(6, Result(0).GetProperty("ClearedRound").GetInt64());
			Assert.Equal(id, Result(0).GetProperty("objectId").GetString());
			File.WriteAllText(Results(), "[]");
			// With the store emptied, the other tower is written first and becomes index 0.
			// FirstDungeon is then sent anew as index 1, with round 1 + 1 = 2, and its new id is
			// saved.
			Do("pick DebugCanvas/Dungeon 1", "type DebugCanvas/RoundCount 1", "tap DebugCanvas/ChangeRoundCount");
			Do("pick DebugCanvas/Dungeon 0", "tap DebugCanvas/ChangeRoundCount");
			Assert.Equal("LastDungeon", Result(0).GetProperty("DungeonName").GetString());
			Assert.Equal(2, Result(1).GetProperty("ClearedRound").GetInt64());
			Assert.Equal(Result(1).GetProperty("objectId").GetString(), PlayerPrefs.GetString("FirstDungeon_Normal_ObjectId"));
			Assert.Contains("PlayerLevelText: 3\n", Host.Look());

			Do("tap DebugButton");
			Assert.Null(GameObject.Find("DebugCanvas"));
			// DeleteData clears the name and the rounds, so the next start asks for a name again.
			Do("tap DebugButton", "tap DeleteData");
			Assert.Equal(string.Empty, PlayerPrefs.GetString("UserName"));
			Assert.Equal(1, PlayerPrefs.GetInt("FirstDungeon_Normal_CurrentRound", 1));
			Do("tap TouchToStart");
			Assert.NotNull(GameObject.Find("Canvas/EnterUserName"));
		}

		private string Results() => Path.Combine(DataPath, "ncmb", "DungeonResult.json");

		/// <summary>
		/// Parses the whole store file on each call and takes the element at the index.
		/// </summary>
		private JsonElement Result(int index) => JsonDocument.Parse(File.ReadAllText(Results())).RootElement[index];
	}
}
