/*
 * A poison ailment that deals effectSize damage on each ProgressTurn and disables itself after
 * durationCount such turns. Effect only writes a log line, the damage happens in ProgressTurn, and
 * OnRemove logs the cure.
 */
using Jalrebex.Utility;
using System;

namespace Jalrebex.Character.StatusAilment
{
    /// <summary>
    /// 毒状態異常 (毎ターンeffectSizeのダメージ)
    /// </summary>
    public class PoisonAilment : StatusAilmentBase
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public PoisonAilment(CharacterBase character, int durationCount, int effectSize)
            : base(character, durationCount, effectSize)
        {
        }

        /// <summary>
        /// 状態異常による効果処理
        /// </summary>
        public override void Effect()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(String.Format(Const.LOG_STATUS_POISON_AILMENT, character.CharacterName));
        }

        /// <summary>
        /// 状態異常タイプ
        /// </summary>
        public override AilmentType AilmentType()
        {
            return StatusAilment.AilmentType.Poison;
        }

        /// <summary>
        /// ターンの経過 毒のダメージを受ける
        /// </summary>
        public override void ProgressTurn()
        {
            // 既に倒れているなら何もしない (毒が重なっている時)
            if (this.character.Hp <= 0)
            {
                // Returning here also skips the countdown, so the ailment stays enabled on a
                // downed character.
                return;
            }
            SingletonMonoBehaviour<Logger>.Instance.Info(String.Format(Const.LOG_STATUS_POISON_DAMAGE, character.CharacterName, effectSize));
            // Damage comes before the countdown, so with duration 3 and effectSize 5 the character
            // takes 5 on each of three turns, 15 in total, before IsEnable turns false.
            this.character.DecreaseHp(effectSize);

            this.durationCount--;
            if (this.durationCount <= 0)
            {
                this.IsEnable = false;
            }
        }

        /// <summary>
        /// 毒の解除
        /// </summary>
        public override void OnRemove()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(String.Format(Const.LOG_STATUS_POISON_REMOVE, character.Status.characterName));
        }
    }

}
