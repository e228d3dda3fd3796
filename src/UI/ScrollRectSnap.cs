/*
 * Holds a horizontal ScrollRect on whole pages. Next and Prev only move the clamped page index.
 * Each frame, Update fires OnChangeIndexHorizontal once if the index changed and eases the scroll
 * position toward that page; forcePositionUpdate jumps there in one frame instead.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Jalrebex.UI
{
	/// <summary>
	/// ScrollRectを横のページ単位で止める。ボタンで1ページずつ進む
	/// </summary>
	[RequireComponent(typeof(ScrollRect))]
	public class ScrollRectSnap : MonoBehaviour
	{
		public int horizontalPages = 1;

		// 今のページ (ページの範囲に収める)
		private int m_HIndex;
		public int hIndex
		{
			get { return m_HIndex; }
			// Next on the last page or Prev on the first leaves the index where it is.
			set { m_HIndex = Mathf.Clamp(value, 0, horizontalPages - 1); }
		}

		/// <summary>
		/// trueにすると今のページの位置へすぐに移動する
		/// </summary>
		public bool forcePositionUpdate;

		public UnityAction OnChangeIndexHorizontal = () => { };
		public UnityAction OnChangeIndexVertical = () => { };

		[SerializeField]
		private float snapSpeed = 10f;

		private ScrollRect scrollRect;
		private int lastHIndex;

		private void Awake()
		{
			scrollRect = GetComponent<ScrollRect>();
		}

		private void Update()
		{
			if (hIndex != lastHIndex)
			{
				lastHIndex = hIndex;
				OnChangeIndexHorizontal();
			}

			// 左端が0ページ目
			var target = new Vector2(horizontalPages > 1 ? (float)hIndex / (horizontalPages - 1) : 0f, 1f);
			// With 5 pages and hIndex 2 the target x is 2/4 = 0.5; a factor of 10*0.016 = 0.16
			// closes 16% of the gap each frame.
			scrollRect.normalizedPosition = forcePositionUpdate
				? target
				: Vector2.Lerp(scrollRect.normalizedPosition, target, snapSpeed * Time.deltaTime);
			forcePositionUpdate = false;
		}

		/// <summary>
		/// 次のページへ (ボタンから呼ばれる)
		/// </summary>
		public void Next()
		{
			hIndex++;
		}

		/// <summary>
		/// 前のページへ (ボタンから呼ばれる)
		/// </summary>
		public void Prev()
		{
			hIndex--;
		}
	}
}
