/*
 * Lowers one status of each target for a set number of turns and logs it per target. Unlike the
 * other status items, the turn count is not doubled by the herb flag.
 */
using Jalrebex.Character;
using Jalrebex.Character.Skill;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    // ステータスを下げるアイテム
    public class StatusDownItem : ItemBehaviour
    {
        // 下げる量
        [SerializeField]
        private int quantity;

        // ステータスダウン効果の持続ターン数
        [SerializeField]
        private int turnCount;

        [SerializeField]
        private Status.StatusType statusType;

        protected override void Use()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_USE, itemName));

            foreach (var target in Targets)
            {
                // The amount is negated so the same LimitedStatusEffect type used for increases
                // applies a decrease; quantity 3 becomes -3. A separate instance is built for each
                // target.
                var limitedStatusEffect = new LimitedStatusEffect(turnCount, -quantity, statusType, itemName);
                target.SufferLimitedStatusEffect(limitedStatusEffect);
                SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_STATUS_DOWN, target.CharacterName, statusType.StatusName(), turnCount));
            }
        }
    }
}
