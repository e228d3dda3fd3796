using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using Jalrebex.Dungeon;
using UnityEngine;
using Xunit;

namespace Jalrebex.Tests
{
	public class DungeonDataTests : GameTest
	{
		private JsonElement[] Records() => JsonDocument.Parse(File.ReadAllText(Path.Combine(DataPath, "ncmb", "DungeonResult.json"))).RootElement.EnumerateArray().ToArray();

		[Fact]
		public void DungeonDataIsAViewOfPlayerPrefsKeyedByTowerAndMode()
		{
			var first = new DungeonData("FirstDungeon", DungeonMode.Normal);
			Assert.Equal((1, false, ""), (first.CurrentRound, first.IsCleared, first.ObjectId));

			first.CurrentRound = 3;
			var again = new DungeonData("FirstDungeon", DungeonMode.Normal);
			Assert.Equal((3, true), (again.CurrentRound, again.IsCleared));
			Assert.Equal(3, PlayerPrefs.GetInt(again.CurrentRoundKey));
			Assert.Equal(1, new DungeonData("FirstDungeon", DungeonMode.Challenge).CurrentRound);
			Assert.Equal(1, new DungeonData("LastDungeon", DungeonMode.Normal).CurrentRound);

			var rounds = new Dictionary<DungeonData, int> { [first] = 3, [new DungeonData("FirstDungeon", DungeonMode.Challenge)] = 1 };
			Assert.Equal(3, rounds[again]);
			Assert.False(rounds.ContainsKey(new DungeonData("LastDungeon", DungeonMode.Normal)));
			Assert.NotEqual(first, new DungeonData("FirstDungeon", DungeonMode.Challenge));
		}

		[Fact]
		public void AClearRaisesTheRoundAndSavesOneRecordThatLaterClearsUpdate()
		{
			Start();
			Do("tap TouchToStart", "type Canvas/EnterUserName/InputField Alice", "tap Canvas/EnterUserName/EnterButton");
			var data = new DungeonData("FirstDungeon", DungeonMode.Challenge);
			var manager = SimpleSingleton<DungeonDataManager>.Instance;

			manager.UpdateClearResult("FirstDungeon", DungeonMode.Challenge);
			EngineHost.RunUntilIdle();
			var record = Records().Single();
			var id = data.ObjectId;
			Assert.Equal(2, data.CurrentRound);
			Assert.Equal(id, record.GetProperty("objectId").GetString());
			Assert.Equal(("FirstDungeon", 2, "Challenge", "Alice"), (record.GetProperty("DungeonName").GetString(), record.GetProperty("ClearedRound").GetInt32(),
				record.GetProperty("DungeonMode").GetString(), record.GetProperty("UserName").GetString()));
			Assert.Equal(1, new DungeonData("FirstDungeon", DungeonMode.Normal).CurrentRound);

			manager.UpdateClearResult("FirstDungeon", DungeonMode.Challenge);
			EngineHost.RunUntilIdle();
			record = Records().Single();
			Assert.Equal((id, 3), (record.GetProperty("objectId").GetString(), record.GetProperty("ClearedRound").GetInt32()));

			// The record was removed from the store: the clear is saved as one new record under a new id.
			File.WriteAllText(Path.Combine(DataPath, "ncmb", "DungeonResult.json"), "[]");
			manager.UpdateClearResult("FirstDungeon", DungeonMode.Challenge);
			EngineHost.RunUntilIdle();
			record = Records().Single();
			Assert.NotEqual(id, data.ObjectId);
			Assert.Equal((data.ObjectId, 4), (record.GetProperty("objectId").GetString(), record.GetProperty("ClearedRound").GetInt32()));
			Assert.Equal(4, data.CurrentRound);
		}
	}
}
