/*
 * Raises the player's action speed for a limited number of turns, doubled by the herb flag, and
 * logs it. It affects only the Player, not Targets.
 */
using Jalrebex.Character;
using Jalrebex.Character.Skill;
using Jalrebex.Turn;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    /// <summary>
    /// 一定時間、行動速度増加のアイテム
    /// </summary>
    public class QuicknessItem : ItemBehaviour
    {
        [SerializeField]
        private int turnCount;

        //スキル(薬草)を持っているかどうかで効果ターン数を変更
        private int TurnCount
        {
            get
            {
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

            // ChangePlayerActionSpeed is called only when ActionSpeed is not already 2.
            if (Player.ActionSpeed != 2f)
            {
                SingletonMonoBehaviour<PlayerTurn>.Instance.ChangePlayerActionSpeed();
            }
            // 行動速度を管理している何かによって、行動速度を上げる。
            var limitedStatusEffect = new LimitedStatusEffect(TurnCount, 100, Status.StatusType.ACTION_SPEED, itemName);
            Player.SufferLimitedStatusEffect(limitedStatusEffect);

            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_QUICKNESS, Player.CharacterName, Status.StatusType.ACTION_SPEED.StatusName(), TurnCount));
        }
    }
}
