/*
 * Destroys the parent object, which closes the whole menu this button sits in.
 */
using UnityEngine;

namespace Jalrebex.UI.Action
{
	public class CloseMenuButton : MonoBehaviour
	{
		public void Disable()
		{
			Destroy(this.transform.parent.gameObject);
		}
	}
}
