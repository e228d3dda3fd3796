/*
 * Shows the ranking rows for the dungeon selected by the scroll snap's horizontal index and the
 * current dungeon mode. It reads the rows from the RankingCache singleton. SetInformation is
 * registered with that cache in Start and removed in OnDestroy, so the rows are refilled whenever
 * the cache invokes it. Each row is a GameObject whose children named UserName, Lap and UpdateTime
 * hold Text components.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Jalrebex.DebugMode;
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.UI
{
	public class TitleRankingContent : SingletonMonoBehaviour<TitleRankingContent>
	{
		/// <summary>
		/// Row objects in display order; their count caps how many ranks are shown.
		/// </summary>
		[SerializeField] private List<GameObject> content;
		[SerializeField] private ScrollRectSnap scrollRectSnap;

		private void Start()
		{
			SimpleSingleton<RankingCache>.Instance.AddListener(SetInformation);
		}

		private void OnDestroy()
		{
			SimpleSingleton<RankingCache>.Instance.RemoveListener(SetInformation);
		}

		public void SetInformation()
		{
			// Calls made before the cache is ready leave the rows unchanged.
			if (!SimpleSingleton<RankingCache>.Instance.IsReady)
			{
				return;
			}

			// hIndex must be a valid index into EnableDungeons.
			var i = scrollRectSnap.hIndex;
			var dungeonName = SettingPool.Instance.EnableDungeons[i].FileName;
			var dungeonMode = SettingPool.Instance.DungeonMode;

			Set(dungeonName, dungeonMode);
		}

		private void Set(string dungeonName, DungeonMode dungeonMode)
		{
			var ranking = SimpleSingleton<RankingCache>.Instance.ToDictionary();
			var key = new DungeonData(dungeonName, dungeonMode);
			// A dungeon and mode with no ranking entry hide every row.
			if (!ranking.ContainsKey(key))
			{
				content.ForEach(c => c.SetActive(false));
				return;
			}

			content.ForEach(c => c.SetActive(false));
			// With 5 rows and 3 ranks, rows 0 to 2 are filled and shown and rows 3 and 4 stay
			// hidden.
			for (var i = 0; i < content.Count(); i++)
			{
				if (content.Count > i && ranking[key].Count > i)
				{
					var rank = ranking[key][i];
					SetInformation(content[i], rank.userName, rank.roundCount, rank.updateTime);
					content[i].SetActive(true);
				}
				else
				{
					content[i].SetActive(false);
				}
			}
		}

		private void SetInformation(GameObject obj, string userName, long lap, DateTime? updateTime)
		{
			GetText(obj, "UserName").text = userName;
			GetText(obj, "Lap").text = lap + "回";
			if (updateTime == null)
			{
				GetText(obj, "UpdateTime").text = "-";
				return;
			}
			// Only whole days count: an update made 36 hours ago gives Days = 1, shown as "1日前".
			var span = DateTime.Now - (DateTime) updateTime;
			GetText(obj, "UpdateTime").text = span.Days + "日前";
		}

		private Text GetText(GameObject obj, string prefabName)
		{
			// A missing child makes FindChild return null, and the GetComponent call then throws.
			return obj.transform.FindChild(prefabName).GetComponent<Text>();
		}
	}
}
