/*
 * The constructor bundles -100 percent effects on EYE_SIGHT and ATTACK_RANGE for the ailment's
 * duration. Effect flags the character through SufferBlindAilment, applies the bundle and logs.
 * ProgressTurn mirrors the bundle's remaining count, disabling the ailment at 0 or below.
 */
using Jalrebex.Character.StatusAilment;
using Jalrebex.Utility;
using System;
using System.Collections.Generic;

namespace Jalrebex.Character.StatusAilment
{
    /// <summary>
    /// 暗闇状態異常
    /// </summary>
    public class BlindnessAliment : StatusAilmentBase
    {
        private MultipleLimitedStatusEffect limited;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public BlindnessAliment(CharacterBase character, int duration, int effectSize)
            : base(character, duration, effectSize)
        {
            var effectList = new List<LimitedStatusEffect>();
            // Both stats are integers scaled with rounding up, so -100 takes eyesight and range to
            // exactly 0 rather than 1.
            effectList.Add(new LimitedStatusEffect(this.durationCount, -100, Status.StatusType.EYE_SIGHT, "暗闇"));
            effectList.Add(new LimitedStatusEffect(this.durationCount, -100, Status.StatusType.ATTACK_RANGE, "暗闇"));

            this.limited = new MultipleLimitedStatusEffect(effectList, durationCount, "暗闇");
        }

        /// <summary>
        /// 状態異常による効果処理
        /// </summary>
        public override void Effect()
        {
            this.character.SufferBlindAilment();
            this.character.SufferMultipleLimitedStatusEffect(this.limited);
            SingletonMonoBehaviour<Logger>.Instance.Info(String.Format(Const.LOG_STATUS_BLINDNESS_AILMENT, character.CharacterName));
        }

        /// <summary>
        /// 状態異常タイプ
        /// </summary>
        public override AilmentType AilmentType()
        {
            return StatusAilment.AilmentType.Blind;
        }

        /// <summary>
        /// ターンの経過
        /// </summary>
        public override void ProgressTurn()
        {
            // Reads the bundle's count instead of decrementing its own, so the ailment expires in
            // step with the effects it applied.
            this.durationCount = limited.DurationCount;
            if (this.durationCount <= 0)
            {
                this.IsEnable = false;
            }
        }
    }

}
