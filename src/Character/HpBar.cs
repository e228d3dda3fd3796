/*
 * Sizes, places and fills a world-space HP bar under a character. Awake caches the RectTransform
 * and Canvas that Enable later configures, so Enable must run after Awake. Set only changes the
 * fill image.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Character
{
	public class HpBar : MonoBehaviour
	{
		[SerializeField] private Image hpSprite;
		private float originalX;

		private RectTransform rect;
		private Canvas canvas;
		private static readonly Vector2 sizeDelta = new Vector2(0.9F, 0.1F);
		private static readonly Vector3 enemyLocalPosition = new Vector3(0, -0.5F, 0);
		private static readonly Vector3 playerLocalPosition = new Vector3(0, -0.46F, 0);
		private static readonly Vector3 one = Vector3.one;

		private void Awake()
		{
			rect = GetComponent<RectTransform>();
			canvas = GetComponent<Canvas>();
		}
		public void Enable(bool isPlayer = false)
		{
			canvas.worldCamera = Camera.main;
			rect.sizeDelta = sizeDelta;
			rect.transform.localPosition = isPlayer ? playerLocalPosition : enemyLocalPosition;
			var parentScale = transform.parent.localScale;
			// Dividing by the parent's scale cancels it, so the product stays 192. For example, a
			// parent scale of 64 gives a local scale of 3.
			Vector2 scale = new Vector2(192 / parentScale.x, 192 / parentScale.y); // なんで192なのか知らない
			rect.transform.localScale = new Vector2(one.x * scale.x, one.y * scale.y);
			transform.localScale = new Vector2(one.x * scale.x, one.y * scale.y);
		}
		/// <summary>
		/// The fill is the current-to-maximum ratio, so 30 of 120 fills a quarter. A maximum of
		/// zero gives an infinite or NaN fill amount.
		/// </summary>
		public void Set(int _nowHp, int _maxHp) { hpSprite.fillAmount = (float)_nowHp / _maxHp; }
	}
}
