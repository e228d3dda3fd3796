/*
 * Builds the row list for one dungeon and mode from the ranking cache. Each cached entry becomes
 * an instantiated node under this transform, and the first three rows get distinct background
 * colors. DestroyChildren removes the rows again.
 */
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.DebugMode
{
    public class RankingView : MonoBehaviour
    {
		[SerializeField]
		RectTransform node;

		readonly Color rankFirst = new Color(220f / 255, 100f / 255, 150f / 255);
		readonly Color rankSecond = new Color(160f / 255, 100f / 255, 205f / 255);
		readonly Color rankThird = new Color(90f / 255, 65f / 255, 150f / 255);

        public void Async(string dungeonName, DungeonMode dungeonMode)
        {
			// The dictionary is rebuilt from the cache on every call, and a dungeon with no entry
			// produces no rows.
			var dataList = SimpleSingleton<RankingCache>.Instance.ToDictionary();

			int i = 0;
			var dungeonData = new DungeonData(dungeonName, dungeonMode);

			if(dataList.ContainsKey(dungeonData))
			{
				foreach(var data in dataList[dungeonData])
				{
					i++;
					var instance = GameObject.Instantiate(this.node);
					instance.SetParent(this.transform, false);
					// This is the display RankingNode component, not the cache's data class of the
					// same name.
					var node = instance.GetComponent<RankingNode>();
					node.SetRanking(data.rank);
					node.SetUpdateTime(data.updateTime);
					node.SetRoundCount(data.roundCount);
					node.SetUserName(data.userName);

					// Colors follow row position rather than data.rank, so the third row gets
					// rankThird whatever rank value it shows.
					if(i == 1)
					{
						instance.GetComponent<Image>().color = this.rankFirst;
					}
					else if(i == 2)
					{
						instance.GetComponent<Image>().color = this.rankSecond;
					}
					else if(i == 3)
					{
						instance.GetComponent<Image>().color = this.rankThird;
					}
				}
			}
        }

        public void DestroyChildren()
        {
            for (var i = 0; i < this.transform.childCount; i++)
            {
                Destroy(this.transform.GetChild(i).gameObject);
            }
        }
    }
}
