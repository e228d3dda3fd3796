/*
 * On Start, clears the ranking cache's ready flag and requests a fresh ranking download.
 */
using UnityEngine;
using Jalrebex.UI;

namespace Jalrebex.DebugMode
{
	public class Ranking : MonoBehaviour
	{
		[SerializeField]
		private UI.TitleRankingContent content;
		
		void Start()
		{
			SimpleSingleton<RankingCache>.Instance.Initialize();
		}
	}
}
