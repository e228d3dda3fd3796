/*
 * Applies a timed bundle of several status increases to each target, configured as a list of
 * StatusUp entries. The duration doubles when the player's advancedEffectRange entry for HERB is
 * set.
 */
using Jalrebex.Character;
using Jalrebex.Character.Skill;
using Jalrebex.Utility;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    /// <summary>
    /// One configured increase: an amount and the status it applies to, editable in the inspector.
    /// </summary>
    [System.Serializable]
    public class StatusUp
    {
        [SerializeField]
        public int quantity;
        [SerializeField]
        public Character.Status.StatusType statusType;
    }

    // 複数のステータスが上昇するアイテム
    public class MultipleStatusUpItem : ItemBehaviour
    {
        [SerializeField]
        private int turnCount;

        [SerializeField]
        private List<StatusUp> statusUpList = new List<StatusUp>();

        //スキル(薬草)を持っているかどうかで効果ターン数を変更
        private int TurnCount
        {
            get
            {
                // Doubles the configured duration for the herb flag; 5 turns become 10.
                if (Player.advancedEffectRange[ItemKind.HERB])
                {
                    return this.turnCount * 2;
                }
                else
                {
                    return this.turnCount;
                }
            }
        }

        protected override void Use()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_USE, itemName));
            // Builds one LimitedStatusEffect per list entry, all with the same duration and item
            // name, and wraps them in a single bundle. The same bundle instance is then passed to
            // every target.
            var multipleLimitedStatusEffect =
                new MultipleLimitedStatusEffect(
                    statusUpList.Select(
                        (s) => new LimitedStatusEffect(TurnCount, s.quantity, s.statusType, itemName)).ToList(), TurnCount, itemName);
            foreach (var target in Targets)
            {
                target.SufferMultipleLimitedStatusEffect(multipleLimitedStatusEffect);
                // Logs one line per status for each target, so 2 targets and 3 statuses give 6
                // lines.
                foreach (var status in statusUpList)
                {
                    SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_MULTI_STATUS_UP,
                        target.CharacterName, status.statusType.StatusName(), TurnCount));
                }
            }
        }
    }
}
