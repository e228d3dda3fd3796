/*
 * Heals each target by a fixed configured amount and logs one line per target with that amount.
 */
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    public class HealItem : ItemBehaviour
    {
        // 回復量
        [SerializeField]
        private int healQuantity;

        protected override void Use()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_USE, itemName));
            foreach (var target in Targets)
            {
                target.Heal(healQuantity);
                SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_HEAL, healQuantity));
            }
        }
    }
}
