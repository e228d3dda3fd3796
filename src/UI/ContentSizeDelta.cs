/*
 * Adds up the sizeDelta of each RectTransform ancestor, leaving out this object itself, and then
 * scales the height by 0.2.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.UI
{
	/// <summary>
	/// 帳簿のUI、アイテム背景のUIなどの変わる、なにかのUIに適応させる。
	/// Contentの合計SizeDeltaを返す関数を持たせる。
	/// 親に登録されているSizeDeltaに歪を掛けて返す。
	/// </summary>
	public class ContentSizeDelta : MonoBehaviour {

		private Transform parentTransform;

		private List<RectTransform> parentList = new List<RectTransform>();

		public Vector2 GetContentSizeDelta()
		{
			Vector2 ret;
			parentTransform = this.transform;
			GetParentRecursive ();
			ret = new Vector2 ();
			parentList.ForEach(x => ret = ret + x.sizeDelta);
			// Example: ancestors of (100, 50) and (200, 300) sum to (300, 350), which is returned
			// as (300, 70).
			ret.Scale (new Vector2 (1, 0.2f));
			return ret;
		}

		/// <summary>
		/// 親のGameObjectListを作るメソッド
		/// </summary>
		private void GetParentRecursive()
		{
			//呼ぶごとに初期化
			parentList.Clear ();
			// The walk stops at the first ancestor without a RectTransform, so any ancestors above
			// it are not counted.
			while(
				parentTransform.parent != null && parentTransform.parent.GetComponent<RectTransform>()
			)
			{
				parentTransform = parentTransform.parent;
				parentList.Add (parentTransform.GetComponent<RectTransform> ());
			}
		}

	}
}
