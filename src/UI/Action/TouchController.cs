/*
 * Creates the touch input canvas as a child of this object in Awake and keeps the prefab's local
 * layout.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.UI.Action
{
	/// <summary>
	/// Touchコントローラ
	/// </summary>
	public class TouchController : MonoBehaviour
	{
		[SerializeField]
		private GameObject touchCanvas = null;

		private void Awake()
		{
			Instantiate(touchCanvas, this.transform, false);
		}
	}
}
