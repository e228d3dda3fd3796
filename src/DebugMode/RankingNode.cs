/*
 * Displays one ranking row: the rank followed by 位, the round count followed by 回, the user name,
 * and the days since the last update followed by 日前.
 */
using System;
using Jalrebex.Dungeon;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.DebugMode
{
	public class RankingNode : MonoBehaviour
	{
		[SerializeField]
		Text ranking;

		[SerializeField]
		Text updateTime;

		[SerializeField]
		Text userName;

		[SerializeField]
		Text roundCount;

		public void SetRanking(int rank)
		{
			this.ranking.text = rank.ToString() + "位";
		}

		public void SetUpdateTime(DateTime? updateTime)
		{
			if(!updateTime.HasValue)
			{
				this.updateTime.text = "-";
				return;
			}

			// Counts whole days on the local clock, so an update 36 hours ago shows 1日前 and one
			// less than a day ago shows 0日前.
			var updateTimeSpan = DateTime.Now - updateTime.Value;
			this.updateTime.text = updateTimeSpan.Days.ToString() + "日前";
		}

		public void SetUserName(string userName)
		{
			this.userName.text = userName;
		}

		public void SetRoundCount(long roundCount)
		{
			this.roundCount.text = roundCount.ToString() + "回";
		}
	}
}
