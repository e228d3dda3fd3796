/*
 * Groups several timed status changes under one spell name with one shared turn countdown. Callers
 * filter the stored entries by status type through StatusEffectByType. They call ProgressCount
 * once per turn until IsEnable becomes false, and use OnRemove to log the removal for a given
 * character.
 */
using Jalrebex.Utility;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Jalrebex.Character
{
    /// <summary>
    /// 重複可能なステータス延長効果クラス
    /// </summary>
    public class MultipleLimitedStatusEffect
    {
        /// <summary>
        /// ステータス延長効果リスト
        /// </summary>
        [SerializeField]
        private List<LimitedStatusEffect> list = null;

        /// <summary>
        /// 効果継続時間
        /// </summary>
        [SerializeField]
        private int durationCount = 0;

        /// <summary>
        /// スペル名
        /// </summary>
        [SerializeField]
        private string effectName = null;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public MultipleLimitedStatusEffect()
        {
            // The object starts enabled, and the list, count and name keep their field defaults.
            IsEnable = true;
        }

        /// <summary>
        /// パラメータつきコンストラクタ
        /// </summary>
        /// <param name="list">ステータス延長効果リスト</param>
        /// <param name="durationCount">効果継続時間</param>
        /// <param name="effectName">スペル名</param>
        public MultipleLimitedStatusEffect(List<LimitedStatusEffect> list, int durationCount, string effectName)
        {
            // The object is enabled whatever durationCount is; even a count of 0 stays enabled
            // until the first ProgressCount call.
            IsEnable = true;
            // The list is stored by reference, so later changes the caller makes to it show up in
            // StatusEffectByType.
            this.list = list;
            this.durationCount = durationCount;
            this.effectName = effectName;
        }

        /// <summary>
        /// 効果が有効かどうか
        /// </summary>
        public bool IsEnable { get; private set; }

        /// <summary>
        /// 効果継続時間を表すプロパティ
        /// </summary>
        public int DurationCount { get { return durationCount; } }

        /// <summary>
        /// 状態以上回復時に実行されるメソッド
        /// </summary>
        /// <param name="characterName">対象の名前</param>
        public void OnRemove(string characterName)
        {
            // The log line combines the given character name with this effect's stored name
            // through the shared format constant.
            SingletonMonoBehaviour<Utility.Logger>.Instance.Info(string.Format(Const.LOG_CHARACTER_REMOVE_STATUS_EFFECT, characterName, effectName));
        }

        /// <summary>
        /// ステータス延長効果リストを指定されたステータス型に絞って返す
        /// </summary>
        /// <param name="type">ステータス型</param>
        /// <returns>指定されたステータス型だけのステータス延長効果リスト</returns>
        public List<LimitedStatusEffect> StatusEffectByType(Status.StatusType type)
        {
            // A new list is built on each call; when no entry has the requested type, the result
            // is empty.
            return list.Where((e) => e.StatusType == type).ToList();
        }

        /// <summary>
        /// 効果継続時間を1ターン目減りさせる
        /// </summary>
        public void ProgressCount()
        {
            // With a count of 2, the first call leaves 1 and stays enabled; the second leaves 0
            // and disables.
            durationCount--;
            // Because the test is <= rather than ==, a count that starts at 0 or below disables on
            // the first call. Further calls keep decrementing while IsEnable stays false.
            if (durationCount <= 0)
            {
                IsEnable = false;
            }
        }
    }
}
