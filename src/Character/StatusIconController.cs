/*
 * On each UpdateStatus call, shows or hides every ailment icon by matching its array index against
 * the integer value of the ailment types in the character's list. The icons must therefore be
 * ordered like AilmentType.
 */
using UnityEngine;
using System.Linq;
namespace Jalrebex.Character
{
    /// <summary>
    /// 状態異常アイコンの表示
    /// </summary>
    public class StatusIconController : MonoBehaviour {

        /// <summary>
        /// 状態異常ごとのアイコン (AilmentTypeの順)
        /// </summary>
        [SerializeField]
        private SpriteRenderer[] icons;

        /// <summary>
        /// かかっている状態異常のアイコンだけを表示する
        /// </summary>
        public void UpdateStatus(CharacterBase character) {
            for (int i = 0; i < icons.Length; i++)
            {
                icons[i].enabled = character.ailmentList.Any(a => (int)a.AilmentType() == i);
            }
        }
    }
}
