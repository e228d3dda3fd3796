/*
 * A timed stat modifier that holds a size, a target stat type, a display name and a remaining turn
 * count, which defaults to 2. ProgressCount decrements the count and turns IsEnable off once it
 * reaches zero or below. OnRemove logs the effect's end for the given character name.
 */
using Jalrebex.Character.StatusAilment;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Character
{
    /// <summary>
    /// 限定ステータス変化
    /// </summary>
    public class LimitedStatusEffect
    {
        [SerializeField]
        int effectSize;

        [SerializeField]
        Status.StatusType statusType;

        [SerializeField]
        string effectName;

        [SerializeField]
        int durationCount = 2;

        // コンストラクタ
        public LimitedStatusEffect()
        {
            // Keeps the field defaults, including the duration of 2.
            IsEnable = true;
        }
        public LimitedStatusEffect(int durationCount, int effectSize, Status.StatusType statusType, string effectName)
        {
            IsEnable = true;
            this.durationCount = durationCount;
            this.effectSize = effectSize;
            this.statusType = statusType;
            this.effectName = effectName;
        }

        public bool IsEnable { get; private set; }
        public int DurationCount
        {
            get
            {
                return durationCount;
            }
        }
        public int EffectSize
        {
            get { return effectSize; }
        }
        public Status.StatusType StatusType
        {
            get { return statusType; }
        }

        public void OnRemove(string characterName)
        {
            Utility.Logger.Instance.Info(string.Format(Const.LOG_CHARACTER_REMOVE_STATUS_EFFECT, characterName, effectName));
        }

        public void ProgressCount()
        {
            // With the default of 2, the effect is still enabled after the first call and disabled
            // on the second. A starting count of 0 or less disables it on the first call.
            durationCount--;
            if (durationCount <= 0)
            {
                IsEnable = false;
            }
        }
    }

}
