/*
 * After the skill's character deals damage, builds an ailment for the target from the configured
 * type, turn count and strength. The ailment is applied with a chance of probability percent. This
 * mirrors CounterAilmentAttack but hits the target of an attack instead of an attacker.
 */
using Jalrebex.Character.StatusAilment;
using Jalrebex.Sound;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// 状態異常攻撃スキル
    /// </summary>
    [Serializable]
    [SkillName("状態異常攻撃")]
    public class StatusAilmentAttack : SkillBase
    {
        /// <summary>
        /// 状態異常の種別
        /// </summary>
        [SerializeField]
        private AilmentType ailmentType;

        /// <summary>
        /// 状態異常の効果サイズ
        /// </summary>
        [SerializeField]
        private int effectSize;

        /// <summary>
        /// 状態異常の発生確率
        /// </summary>
        [SerializeField]
        private int probability = 20;

        /// <summary>
        /// 状態異常の発生持続時間
        /// </summary>
        [SerializeField]
        private int turnCount = 1;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public StatusAilmentAttack() : base()
        {
        }

        #region ActionMethod

        /// <summary>
        /// 通常攻撃を命中させた際に起きるイベントの登録メソッド
        /// ダメージを与えた後にステータス異常イベントを発動させる
        /// </summary>
        /// <param name="target">攻撃対象</param>
        /// <param name="damage">与えたダメージ量</param>
        protected override void OnAfterSufferDamage(CharacterBase target, int damage)
        {
            // A new ailment is built on every hit, even when the roll later fails.
            StatusAilmentBase ailment = GetAilment(target);

            // nullなら処理を終了する。
            if (ailment == null)
            {
                // Unhandled types make the skill do nothing.
                return;
            }

            // 確率で状態異常を発動させる
            if (probability > UnityEngine.Random.Range(0, 100))
            {
                // Reached when Random.Range(0, 100) is below probability; unlike the counter
                // version, this path writes no log line.
                SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);
                // The ailment was built for this same target, so it is applied to the character it
                // refers to.
                target.SufferStatusAilment(ailment);
            }
        }

        /// <summary>
        /// AilemntTypeから対象の状態異常インスタンスを作る
        /// </summary>
        /// <param name="target">攻撃対象</param>
        /// <returns>状態異常インスタンス</returns>
        private StatusAilmentBase GetAilment(CharacterBase target)
        {
            // Each of the five types maps to its own class with the same turn count and effect
            // size.
            switch (ailmentType)
            {
                case AilmentType.Paralysis:
                    return new ParalysisAilment(target, turnCount, effectSize);
                case AilmentType.MissSwing:
                    return new MissSwingAilment(target, turnCount, effectSize);
                case AilmentType.Bind:
                    return new BindAilment(target, turnCount, effectSize);
                case AilmentType.Blind:
                    return new BlindnessAliment(target, turnCount, effectSize);
                case AilmentType.Poison:
                    return new PoisonAilment(target, turnCount, effectSize);
            }
            // Null signals an unhandled type to the caller.
            return null;
        }
        #endregion
    }
}
