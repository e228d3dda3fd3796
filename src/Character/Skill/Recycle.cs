using Jalrebex.Sound;
using Jalrebex.Utility;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// リユーススキル
    /// </summary>
    [Serializable]
    [SkillName("リユース")]
    public class Recycle : SkillBase
    {
        /// <summary>
        /// 効果値のサイズ
        /// </summary>
        [SerializeField]
        private int effectSize = 20;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public Recycle() : base()
        {
        }

        /// <summary>
        /// アイテムを使用した後にHP回復をする
        /// </summary>
        /// <param name="item">使用したアイテム</param>
        protected override void OnAfterUseItem(Item.Item item)
        {
            if(effectSize <= 0) { return; }

            // 効果値のパーセント分だけ自分のレベルから回復する
            int recoveryValue = Mathf.CeilToInt(character.Level * (effectSize / 100f));

            character.Heal(recoveryValue);
            SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);
            logger.Info(string.Format(Const.LOG_SKILL_RECYCLE, recoveryValue));
        }
    }
}
