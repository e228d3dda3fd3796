/*
 * The constructor builds one bundle of -100 percent effects on MOVE_SPEED and AVO lasting
 * durationCount; Effect logs and hands that bundle to the character, and ProgressTurn copies the
 * bundle's remaining count and disables the ailment at 0 or below. The -100 size is fixed, and
 * effectSize goes only to the base class.
 */
using Jalrebex.Character.StatusAilment;
using Jalrebex.Utility;
using System;
using System.Collections.Generic;

namespace Jalrebex.Character.StatusAilment
{
    public class BindAilment : StatusAilmentBase
    {
        MultipleLimitedStatusEffect limited;

        public BindAilment(CharacterBase character, int durationCount, int effectSize)
            : base(character, durationCount, effectSize)
        {
            var effectList = new List<LimitedStatusEffect>();
            // A -100 effect makes the multiplier (100 - 100) / 100 = 0 in Status, so move speed
            // and avoid drop to 0 unless other percentages offset it.
            effectList.Add(new LimitedStatusEffect(durationCount, -100, Status.StatusType.MOVE_SPEED, "束縛"));
            effectList.Add(new LimitedStatusEffect(durationCount, -100, Status.StatusType.AVO, "束縛"));

            this.limited = new MultipleLimitedStatusEffect(effectList, durationCount, "束縛");
        }

        /// <summary>
        /// 状態異常による効果処理
        /// </summary>
        public override void Effect()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(String.Format(Const.LOG_STATUS_BIND_AILMENT, character.CharacterName));

            // 束縛による状態変化を付与
            this.character.SufferMultipleLimitedStatusEffect(this.limited);
        }

        /// <summary>
        /// 状態異常タイプ
        /// </summary>
        public override AilmentType AilmentType()
        {
            return StatusAilment.AilmentType.Bind;
        }

        /// <summary>
        /// ターンの経過
        /// </summary>
        public override void ProgressTurn()
        {
            // The ailment keeps no count of its own; it mirrors the shared bundle, which advances
            // only when its ProgressCount is called, as Status.ProgressTurn does.
            this.durationCount = limited.DurationCount;
            if (this.durationCount <= 0)
            {
                this.IsEnable = false;
            }
        }
    }

}
