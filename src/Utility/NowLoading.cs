/*
 * Animates the loading dots: each interval the text shows 0, 1, 2 and then 3 dots in turn. The
 * loop ends once the text's alpha is 0 after a step, but it always runs at least once. Restarting
 * stops any running loop first.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Utility
{
	/// <summary>
	/// 「Now Loading」の点を表示されている間だけ増やしていく
	/// </summary>
	public class NowLoading : MonoBehaviour
	{
		[SerializeField] private float interval = 0.25f;
		private Text dot;

		public void StartNowLoading()
		{
			dot = GetComponent<Text>();
			StopAllCoroutines();
			StartCoroutine(Loading());
		}

		private IEnumerator Loading()
		{
			var count = 0;
			do
			{
				dot.text = new string('.', count);
				count = (count + 1) % 4;
				yield return new WaitForSeconds(interval);
			} while (dot.color.a > 0f);
		}
	}
}
