using Jalrebex.Sound;
using Jalrebex.Utility;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// タイムリープ
    /// </summary>
    [Serializable]
    [SkillName("タイムリープ")]
    public class TimeLeap : SkillBase
    {
        /// <summary>
        /// 減らす最大値
        /// </summary>
        [SerializeField]
        private int reduceLimit = 30;

        /// <summary>
        /// フロア移動後に効果を発動させる
        /// </summary>
        public override void OnAfterGoNextFloor()
        {
            // 適用フロアではないなら終了
            if (character.Level - 1 != skillLevel) { return; }

            logger.Info(Const.LOG_SKILL_TIME_LEAP);
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);

            // レベルをランダムにreduceLimit分引く
            character.Status.SetCorrection(UnityEngine.Random.Range(-reduceLimit, 1));
        }
    }
}
