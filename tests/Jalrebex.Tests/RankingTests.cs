/*
 * Checks the ranking view opened from the title screen. Rows are written as JSON where the local
 * store reads ranking nodes, and the view filters them to today's date and to the tower and mode
 * on screen, then orders them. The class owns the downloader's cache file and deletes it before
 * and after each test. The saved ranking date and the store-path environment variable select a
 * fresh query, a cache read or a failing query.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using Jalrebex.Play;
using Jalrebex.Ranking;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

namespace Jalrebex.Tests
{
	public class RankingTests : GameTest, IDisposable
	{
		/// <summary>
		/// Path of the downloader's private cache file, read by reflection from its static
		/// FILE_PATH.
		/// </summary>
		private readonly string cache;

		// The downloader took its cache path at its first use in the process, maybe in a folder since deleted
		public RankingTests()
		{
			cache = (string)typeof(RankingDownloader).GetField("FILE_PATH", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
			Directory.CreateDirectory(Path.GetDirectoryName(cache));
			File.Delete(cache);
		}

		void IDisposable.Dispose()
		{
			File.Delete(cache);
			Dispose();
			// The cache folder is removed only when it is not the shared data folder itself.
			if (Path.GetDirectoryName(cache) != DataPath)
			{
				Directory.Delete(Path.GetDirectoryName(cache));
			}
		}

		[Fact]
		public void TodaysRowsAreShownForTheShownTowerAndModeInOrder()
		{
			// A Normal round of 2 on the first tower lets the view page on to the second tower,
			// whose row is checked below.
			PlayerPrefs.SetInt("FirstDungeon_Normal_CurrentRound", 2);
			Store(Row("Bob", "FirstDungeon", "Normal", 5, 2), Row("Ann", "FirstDungeon", "Normal", 7, 1), Row("Cid", "FirstDungeon", "Normal", 3, 3),
				Row("Dan", "FirstDungeon", "Normal", 2, 4), Row("Old", "FirstDungeon", "Normal", 9, 0, 1), Row("Eve", "FirstDungeon", "Challenge", 2, 1),
				Row("Fay", "LastDungeon", "Normal", 4, 1));
			// Rows show in the order field's sequence, so the 7-lap row comes first; the row with
			// order 4 does not appear, leaving three rows, and the row dated a day ago is filtered
			// out.
			var look = Open();
			Assert.Contains("Row1/UserName: Ann\n", look);
			Assert.Contains("Row1/Lap: 7回\n", look);
			// UpdateTime counts days from ClearedDate, which Row sets order days and one hour
			// back, so order 1 shows one day.
			Assert.Contains("Row1/UpdateTime: 1日前\n", look);
			Assert.Contains("Row2/UserName: Bob\n", look);
			Assert.Contains("Row3/UserName: Cid\n", look);
			Assert.DoesNotContain("Dan", look);
			Assert.DoesNotContain("Old", look);

			Do("tap ModeChangeButton");
			look = Host.Look();
			Assert.Contains("Row1/UserName: Eve\n", look);
			Assert.DoesNotContain("Row2", look);

			Do("tap ModeChangeButton", "tap NextButton");
			look = Host.Look();
			Assert.Contains("Row1/UserName: Fay\n", look);
			Assert.DoesNotContain("Row2", look);
		}

		[Fact]
		public void TheDayIsCachedInAFileWhichAlsoServesWhenTheQueryFails()
		{
			Store(Row("Ann", "FirstDungeon", "Normal", 7, 2));
			Assert.Contains("Row1/UserName: Ann\n", Open());
			Assert.True(File.Exists(cache));
			// The day of the last query is kept as yyyy-MM-dd, and a matching date makes the next
			// open read the cache file.
			Assert.Equal(DateTime.Now.ToString("yyyy-MM-dd"), PlayerPrefs.GetString("RankingDate"));

			// same day: the file, not the store
			Store(Row("Bob", "FirstDungeon", "Normal", 5, 1));
			var look = Open();
			Assert.Contains("Row1/UserName: Ann\n", look);
			Assert.Contains("Row1/UpdateTime: 2日前\n", look);

			var unreadable = Path.Combine(DataPath, "unreadable");
			File.WriteAllText(unreadable, "");
			// An old date forces a new query; with the store path at an empty file that query
			// fails, and the cached row is still shown.
			PlayerPrefs.SetString("RankingDate", "2000-01-01");
			Environment.SetEnvironmentVariable("NCMB_STORE_PATH", unreadable);
			Assert.Contains("Row1/UserName: Ann\n", Open());

			Environment.SetEnvironmentVariable("NCMB_STORE_PATH", null);
			// With the variable cleared, the query reaches the store again and returns the newer
			// row.
			Assert.Contains("Row1/UserName: Bob\n", Open());

			// a failed query with no file shows no rows
			File.Delete(cache);
			PlayerPrefs.SetString("RankingDate", "2000-01-01");
			Environment.SetEnvironmentVariable("NCMB_STORE_PATH", unreadable);
			Assert.DoesNotContain("Row1", Open());
		}

		[Fact]
		public void TheDebugRankingWindowListsEveryOpenTower()
		{
			PlayerPrefs.SetInt("FirstDungeon_Challenge_CurrentRound", 2);
			Store(Row("Bob", "FirstDungeon", "Normal", 5, 2), Row("Ann", "FirstDungeon", "Normal", 7, 1), Row("Fay", "LastDungeon", "Normal", 4, 1),
				Row("Eve", "FirstDungeon", "Challenge", 2, 1));
			Open();
			Do("tap DebugButton", "tap RankingButton");
			var views = GameObject.Find("RankingWindow/Views").transform;
			// Two views, one for each tower: the first tower's two Normal rows and the second
			// tower's one; the Challenge row is in neither.
			Assert.Equal(2, views.childCount);
			Assert.Equal("Ann 7回 1位 1日前|Bob 5回 2位 2日前", Nodes(views.GetChild(0)));
			Assert.Equal("Fay 4回 1位 1日前", Nodes(views.GetChild(1)));

			Do("tap RankingButton");
			Assert.Null(GameObject.Find("RankingWindow"));
			// Closing the window empties the view container, checked through the transform found
			// before the close.
			Assert.Equal(0, views.childCount);
		}

		/// <summary>
		/// Joins the four text fields of each node with spaces, and the nodes with '|', giving one
		/// string per view to compare.
		/// </summary>
		private static string Nodes(Transform view) => string.Join("|", view.Cast<Transform>().Select(node =>
			string.Join(" ", new[] { "UserName", "RoundCount", "Rank", "UpdateTime" }.Select(name => node.Find(name).GetComponent<Text>().text))));

		private string Open()
		{
			PlayerPrefs.SetString("UserName", "Alice");
			Start();
			Do("tap TouchToStart");
			return Host.Look();
		}

		private void Store(params object[] rows)
		{
			Directory.CreateDirectory(Path.Combine(DataPath, "ncmb"));
			// The rows are written to the file the local store reads for RankingNode queries.
			File.WriteAllText(Path.Combine(DataPath, "ncmb", "RankingNode.json"), JsonSerializer.Serialize(rows));
		}

		/// <summary>
		/// Date is the day the row belongs to; ClearedDate is order days and one hour in the past,
		/// in sortable format, and it drives the days-ago text.
		/// </summary>
		private static object Row(string user, string dungeon, string mode, long round, long order, int daysAgo = 0) => new
		{
			Date = DateTime.Now.AddDays(-daysAgo).ToString("yyyy-MM-dd"), UserName = user, DungeonName = dungeon, DungeonMode = mode,
			ClearedRound = round, ClearedDate = DateTime.Now.AddDays(-order).AddHours(-1).ToString("s"), Order = order,
		};
	}
}
