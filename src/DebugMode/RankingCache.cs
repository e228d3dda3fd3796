/*
 * Singleton store for downloaded ranking data. The constructor subscribes to RankingDownloader's
 * completion event, and Initialize clears the ready flag and starts a download. On completion the
 * contents are replaced and the callback chain runs. The chain's first handler sets the ready
 * flag, so listeners added with AddListener already see IsReady as true. ToDictionary reshapes the
 * contents for lookup by dungeon and mode.
 */
using System;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using Jalrebex.Dungeon;
using Jalrebex.Sound;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.Events;

namespace Jalrebex.DebugMode
{
	public class RankingCache : SimpleSingleton<RankingCache>, IEnumerable<Jalrebex.Ranking.RankingContent>
	{
		public delegate void onComplete();
		
		/// <summary>
		/// Plain data row for one ranking entry, separate from the RankingNode MonoBehaviour that
		/// displays a row.
		/// </summary>
		public class RankingNode
		{
			public int rank;
			public DateTime? updateTime;
			public long roundCount;
			public string userName;

			public RankingNode(int rank_, DateTime? updateTime_, long roundCount_, string userName_)
			{
				this.rank = rank_;
				this.updateTime = updateTime_;
				this.roundCount = roundCount_;
				this.userName = userName_;
			}
		}

		bool isReady;
        List<Jalrebex.Ranking.RankingContent> contents = new List<Jalrebex.Ranking.RankingContent>();
		onComplete callback;

		public RankingCache()
		{
			Jalrebex.Ranking.RankingDownloader.OnComplete += (Jalrebex.Ranking.RankingData data)=> 
			{
                // ToList copies the entries into a new list, so the cache no longer depends on the
                // downloaded array.
                this.contents = data.contents.ToList();
				this.callback();
			};

			this.callback += ()=> 
			{
				this.isReady = true;
			};
		}

		public void Initialize()
		{
			this.isReady = false;
			Jalrebex.Ranking.RankingDownloader.Get();
		}

		public bool IsReady
		{
			get{ return this.isReady; }
		}

		public void AddListener(onComplete _callback)
		{
			this.callback += _callback;
		}

		public void RemoveListener(onComplete _callback)
		{
			this.callback -= _callback;
		}

		public Dictionary<DungeonData, List<RankingNode>> ToDictionary()
		{
			// Each key is the dungeon name plus mode, and the rows are sorted by order. Order
			// becomes the rank through Convert.ToInt32, which throws when the value exceeds the
			// int range.
			return this.contents.ToDictionary(c => new DungeonData(c.dungeonName, c.dungeonMode), c=> c.nodes.OrderBy(n=> n.order).Select(n=> new RankingNode(Convert.ToInt32(n.order), n.clearedDate, n.clearedRound, n.userName)).ToList());
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return this.GetEnumerator();
		}

		public IEnumerator<Jalrebex.Ranking.RankingContent> GetEnumerator()
		{
			return this.contents.GetEnumerator();
		}
	}
}
