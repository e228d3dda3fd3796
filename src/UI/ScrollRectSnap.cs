using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

namespace Jalrebex.UI
{
	/// <summary>
	/// ScrollRectをページ単位で止める。スワイプかボタンで1ページずつ進む
	/// </summary>
	[RequireComponent(typeof(ScrollRect))]
	public class ScrollRectSnap : MonoBehaviour, IBeginDragHandler, IEndDragHandler
	{
		public int horizontalPages = 1;
		public int verticalPages = 1;

		// 今のページ (横はページの範囲に収める)
		private int m_HIndex;
		public int hIndex
		{
			get { return m_HIndex; }
			set { m_HIndex = Mathf.Clamp(value, 0, horizontalPages - 1); }
		}
		public int vIndex;

		/// <summary>
		/// trueにすると今のページの位置へすぐに移動する
		/// </summary>
		public bool forcePositionUpdate;

		public UnityAction OnChangeIndexHorizontal = () => { };
		public UnityAction OnChangeIndexVertical = () => { };

		[SerializeField]
		private float snapSpeed = 10f;

		private ScrollRect scrollRect;
		private Vector2 dragStartPosition;
		private bool isDragging;
		private int lastHIndex;
		private int lastVIndex;

		private void Awake()
		{
			scrollRect = GetComponent<ScrollRect>();
		}

		private void Update()
		{
			vIndex = Mathf.Clamp(vIndex, 0, verticalPages - 1);
			if (hIndex != lastHIndex)
			{
				lastHIndex = hIndex;
				OnChangeIndexHorizontal();
			}
			if (vIndex != lastVIndex)
			{
				lastVIndex = vIndex;
				OnChangeIndexVertical();
			}
			if (isDragging)
			{
				return;
			}

			// 左端・上端が0ページ目
			var target = new Vector2(
				horizontalPages > 1 ? (float)hIndex / (horizontalPages - 1) : 0f,
				verticalPages > 1 ? 1f - (float)vIndex / (verticalPages - 1) : 1f);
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

		public void OnBeginDrag(PointerEventData eventData)
		{
			isDragging = true;
			dragStartPosition = eventData.position;
		}

		/// <summary>
		/// スワイプした向きに1ページ進める
		/// </summary>
		public void OnEndDrag(PointerEventData eventData)
		{
			isDragging = false;
			var delta = eventData.position - dragStartPosition;
			if (Mathf.Abs(delta.x) >= Mathf.Abs(delta.y))
			{
				hIndex += delta.x < 0 ? 1 : -1;
			}
			else
			{
				vIndex += delta.y > 0 ? 1 : -1;
			}
		}
	}
}
