/*
 * Opens the status dialog from the dungeon menu, creating it under this object's parent.
 */
using UnityEngine;
using Jalrebex.Sound;
using Jalrebex.Dungeon;

namespace Jalrebex.UI.Action
{
	public class MenuController : MonoBehaviour
	{
		[SerializeField]
		private GameObject statusPrefab;
		private GameObject status = null;
		private StatusDialog statusDialog = null;


		// Use this for initialization
		void Start()
		{
			// In Unity a destroyed dialog compares equal to null, so OpenStatus creates it again
			// in that case.
			if (status == null)
			{
				status = Instantiate(statusPrefab, this.transform.parent, true);
				statusDialog = status.GetComponent<StatusDialog>();
			}
		}

		public void OpenStatus()
		{
			if (CollisionDetection.Instance.player.IsDead) {
				return;
			}

			// Nothing happens once the player is dead or has cleared the dungeon.
			if (CollisionDetection.Instance.player.IsClear != true) {
				SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);

				if (status == null)
				{
					status = Instantiate(statusPrefab, this.transform.parent, true);
					statusDialog = status.GetComponent<StatusDialog>();
				}

				statusDialog.OpenDialog();
			}
		}
	}
}
