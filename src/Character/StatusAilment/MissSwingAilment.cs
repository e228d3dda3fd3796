/*
 * A miss-swing ailment that, when its effect is applied, gives the character one timed status
 * effect lowering HIT by 100 for the ailment's duration. Effect logs the ailment and applies that
 * effect. ProgressTurn copies the remaining count from the effect and disables the ailment once
 * the count reaches zero or below.
 */
using Jalrebex.Utility;
using System;
using System.Collections.Generic;

namespace Jalrebex.Character.StatusAilment
{
    /// <summary>
    /// 空振り状態異常 (攻撃が当たらない)
    /// </summary>
    public class MissSwingAilment : StatusAilmentBase
    {
        private MultipleLimitedStatusEffect limited;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public MissSwingAilment(CharacterBase character, int durationCount, int effectSize)
            : base(character, durationCount, effectSize)
        {
            var effectList = new List<LimitedStatusEffect>();
            // effectSize is not used here, because the penalty is a fixed -100 HIT lasting
            // durationCount turns.
            effectList.Add(new LimitedStatusEffect(durationCount, -100, Status.StatusType.HIT, "空振り"));

            this.limited = new MultipleLimitedStatusEffect(effectList, durationCount, "空振り");
        }

        /// <summary>
        /// 状態異常による効果処理
        /// </summary>
        public override void Effect()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(String.Format(Const.LOG_STATUS_MISS_SWING_AILMENT, character.CharacterName));

            // 空振りによる状態変化を付与
            this.character.SufferMultipleLimitedStatusEffect(this.limited);
        }

        /// <summary>
        /// 状態異常タイプ
        /// </summary>
        public override AilmentType AilmentType()
        {
            return StatusAilment.AilmentType.MissSwing;
        }

        /// <summary>
        /// ターンの経過
        /// </summary>
        public override void ProgressTurn()
        {
            // This ailment never decrements its own counter. The timed effect owns the countdown,
            // and this line only follows it.
            this.durationCount = limited.DurationCount;
            if (this.durationCount <= 0)
            {
                this.IsEnable = false;
            }
        }
    }

}
