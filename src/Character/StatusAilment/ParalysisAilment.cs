/*
 * A paralysis ailment that, when its effect is applied, gives the character one timed status
 * effect lowering ACTION_SPEED by 100 for the ailment's duration. Effect logs the ailment and
 * applies that effect. ProgressTurn copies the remaining count from the effect and disables the
 * ailment once the count reaches zero or below.
 */
using Jalrebex.Utility;
using System;
using System.Collections.Generic;

namespace Jalrebex.Character.StatusAilment
{
    /// <summary>
    /// 麻痺状態異常 (行動できない)
    /// </summary>
    public class ParalysisAilment : StatusAilmentBase
    {
        private MultipleLimitedStatusEffect limited;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ParalysisAilment(CharacterBase character, int durationCount, int effectSize)
            : base(character, durationCount, effectSize)
        {
            var effectList = new List<LimitedStatusEffect>();
            // effectSize is not used here, because the penalty is a fixed -100 ACTION_SPEED
            // lasting durationCount turns.
            effectList.Add(new LimitedStatusEffect(durationCount, -100, Status.StatusType.ACTION_SPEED, "麻痺"));

            this.limited = new MultipleLimitedStatusEffect(effectList, durationCount, "麻痺");
        }

        /// <summary>
        /// 状態異常による効果処理
        /// </summary>
        public override void Effect()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(String.Format(Const.LOG_STATUS_PARALYSIS_AILMENT, character.CharacterName));

            // 麻痺による状態変化を付与
            this.character.SufferMultipleLimitedStatusEffect(this.limited);
        }

        /// <summary>
        /// 状態異常タイプ
        /// </summary>
        public override AilmentType AilmentType()
        {
            return StatusAilment.AilmentType.Paralysis;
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
