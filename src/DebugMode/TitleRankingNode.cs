/*
 * Title-screen ranking row that takes its text from SetInfo and, on Start, sizes itself from the
 * ContentSizeDelta on its grandparent.
 */
using Jalrebex.UI;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.DebugMode
{
	public class TitleRankingNode : MonoBehaviour
	{
		[SerializeField]
		Text rank;

		[SerializeField]
		Text userName;

		[SerializeField]
		Text roundCount;
		

		void Start()
		{
			var contentSizeDelta = this.transform.parent.parent.GetComponent<ContentSizeDelta>();
			var sizeDelta = contentSizeDelta.GetContentSizeDelta();

			this.GetComponent<LayoutElement>().preferredWidth = sizeDelta.x;
			// Using a third of the height fits three rows, so a 600 by 300 area gives each row 600
			// by 100.
			this.GetComponent<LayoutElement>().preferredHeight = sizeDelta.y / 3;
		}
		
		public void SetInfo(int rank_, string userName_, long roundCount_)
		{
			this.rank.text = rank_.ToString() + "位";
			this.userName.text = userName_;
			this.roundCount.text = roundCount_.ToString() + "回";
		}
	}
}
