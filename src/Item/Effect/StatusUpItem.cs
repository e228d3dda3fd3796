/*
 * Raises one status of each target for a limited number of turns, doubled by the herb flag, and
 * logs it per target.
 */
using Jalrebex.Character;
using Jalrebex.Character.Skill;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    // ステータスを上げるアイテム
    public class StatusUpItem : ItemBehaviour
    {
        // 上がる量
        [SerializeField]
        private int quantity;

        // ステータスアップ効果の持続ターン数
        [SerializeField]
        private int turnCount;

        [SerializeField]
        private Status.StatusType statusType;

        //スキル(薬草)を持っているかどうかで効果ターン数を変更
        private int TurnCount
        {
            get
            {
                // The flag is read on each access, so it is checked both when the effect is built
                // and when the log line is written.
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

            foreach (var target in Targets)
            {
                // A separate effect instance is built for each target; with turnCount 4 and the
                // herb flag set, each lasts 8 turns.
                var limitedStatusEffect = new LimitedStatusEffect(TurnCount, quantity, statusType, itemName);
                target.SufferLimitedStatusEffect(limitedStatusEffect);
                SingletonMonoBehaviour<Logger>.Instance.Info(
                    string.Format(
                        Const.LOG_ITEM_STATUS_UP, target.CharacterName, statusType.StatusName(), TurnCount));
            }
        }
    }
}
