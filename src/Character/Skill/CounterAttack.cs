/*
 * Lets the skill's character strike back after taking damage. The attacker must stand in a
 * straight line within AttackRange, and the collision check must not block a non-ghost character.
 * A probability roll decides whether the counter happens. It then runs after a delay through
 * DungeonManager: the character turns toward the attacker and plays and performs a normal attack.
 */
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Input;
using Jalrebex.Sound;
using Jalrebex.Utility;
using System;
using UnityEngine;

namespace Jalrebex.Character.Skill
{
    /// <summary>
    /// カウンタースキル
    /// </summary>
    [Serializable]
    [SkillName("カウンター")]
    public class CounterAttack : SkillBase
    {
        /// <summary>
        /// 発生確率
        /// </summary>
        [SerializeField]
        private int probability = 50;

        /// <summary>
        /// デフォルトコンストラクタ
        /// </summary>
        public CounterAttack() : base()
        {
        }

        #region ActionMethod
        /// <summary>
        /// ダメージを受けた時に攻撃者に対して反撃する
        /// </summary>
        /// <param name="attacker">攻撃者</param>
        /// <param name="damage">ダメージ量</param>
        protected override void OnAfterDamage(CharacterBase attacker, int damage)
        {
            // The counter is dropped when the attacker is off the row and column within
            // AttackRange, or when the character is not a ghost and the collision check reports
            // the attacker as unwalkable.
            if (!InAttackRange(attacker) ||
                (!character.IsGhost && SimpleSingleton<CollisionDetection>.Instance.IsUnwalkable(attacker))) { return; }

            // 発生確率に引っかからないならばここで処理終了
            if (probability < UnityEngine.Random.Range(0, 100)) { return; }

            // The roll above fails only when Random.Range(0, 100) exceeds probability, so values 0
            // through probability pass; 50 lets 51 of 100 through. HP is checked here at damage
            // time, not when the delayed counter runs.
            if (character.Hp > 0)
            {
                // Everything inside runs Const.ATTACK_DURATION later, so positions and facing are
                // read at that later time.
                SingletonMonoBehaviour<DungeonManager>.Instance.DelayMethod(Const.ATTACK_DURATION, () =>
                {
                    logger.Info(Const.LOG_SKILL_COUNTER);

                    // NONE remains if the two share a tile at that moment.
                    Direction direction = Direction.NONE;

                    // 攻撃者の向きを算出 要素ごとの差で座標を比較を行っているためInAttackRangeのif文の順序は変えてはならない
                    if (character.x - attacker.x >= 1)
                    {
                        // The x difference is tested first, so any horizontal offset decides the
                        // facing; character x 5 and attacker x 4 give 1, which means LEFT.
                        direction = Direction.LEFT;
                    }
                    else if (character.x - attacker.x <= -1)
                    {
                        direction = Direction.RIGHT;
                    }
                    else if (character.y - attacker.y >= 1)
                    {
                        // A positive y difference means the attacker has a smaller y, which is the
                        // DOWN side, matching DOWN as y − 1 in Mover.
                        direction = Direction.DOWN;
                    }
                    else if (character.y - attacker.y <= -1)
                    {
                        direction = Direction.UP;
                    }

                    // 攻撃者の方向を向いてから反撃を行う
                    character.beforeDirection = character.nowDirection;
                    // The previous facing is stored in beforeDirection before it is overwritten.
                    character.nowDirection = direction;

                    // The sound plays at the moment of the counter, not when the damage was taken.
                    SingletonMonoBehaviour<SoundManager>.Instance.PlaySe(SeType.SKILL, 3);
                    character.AttackAnimation();
                    // The animation is started before the attack is resolved.
                    character.Attack(attacker);
                });
            }
        }

        /// <summary>
        /// 反撃可能判定を行う
        /// </summary>
        /// <param name="attacker">攻撃者</param>
        /// <returns>反撃可能かどうかの判定結果(true=可能 false=不可)</returns>
        private bool InAttackRange(CharacterBase attacker)
        {
            // Same row within AttackRange: with range 1, (3,3) against (4,3) passes, and so does a
            // distance of 0.
            if (Mathf.Abs(character.x - attacker.x) <= character.AttackRange && character.y == attacker.y)
            {
                return true;
            }
            // Same column within AttackRange; (3,3) against (4,4) fails both tests.
            if (Mathf.Abs(character.y - attacker.y) <= character.AttackRange && character.x == attacker.x)
            {
                return true;
            }

            // Diagonal or out-of-range attackers cannot be countered.
            return false;
        }
        #endregion
    }
}
