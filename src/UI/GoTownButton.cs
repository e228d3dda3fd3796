/*
 * Asks for confirmation before leaving the dungeon. Unless the player is dead or has cleared, it
 * spawns a YesNoDialog whose Yes returns home and whose No just destroys the dialog.
 */
using UnityEngine;
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using Jalrebex.Sound;
using Jalrebex.Character.AI;

namespace Jalrebex.UI
{
    public class GoTownButton : MonoBehaviour
    {
        [SerializeField]
        private GameObject yesNoDialog = null;

        public void GoToTown()
        {
            if (CollisionDetection.Instance.player.IsDead)
            {
                return;
            }

            if (CollisionDetection.Instance.player.IsClear != true) {
                SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);
                var go = Instantiate(yesNoDialog);
                var dialog = go.GetComponent<YesNoDialog>();
                dialog.Initialize("撤退しますか？",
                    () =>
                    {
                        // ReturnToHome gets a delay of 0 here, unlike the result screen's 3.
                        DungeonManager.Instance.ReturnToHome(0f);
                    },
                    () =>
                    {
                        Destroy(go);
                    });
            }
        }

    }
}
