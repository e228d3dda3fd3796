/*
 * Plays the negative button sound, then destroys the object the caller passes in.
 */
using Jalrebex.Sound;
using UnityEngine;

namespace Jalrebex.UI
{
	public class DestoryPrefab : MonoBehaviour
	{
		public void DestroyObject(GameObject obj)
		{
			SoundManager.Instance.PlaySe(SeType.BUTTON_NEGATIVE);
			Destroy(obj);
		}
	}
}
