/*
 * Inflicts one configured status ailment on each target and logs its name. A separate ailment
 * object, bound to that target, is built for every target.
 */
using Jalrebex.Character;
using Jalrebex.Character.StatusAilment;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    public class StatusAilmentItem : ItemBehaviour
    {
        [SerializeField]
        private AilmentType ailmentType;

        [SerializeField]
        private int effectSize;

        /// <summary>
        /// Defaults to 1 turn when not set in the inspector.
        /// </summary>
        [SerializeField]
        private int turnCount = 1;

        protected override void Use()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_USE, itemName));

            foreach (var target in Targets)
            {
                var ailment = GetAilment(target);
                target.SufferStatusAilment(ailment);

                SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_AILMENT, target.CharacterName, ailmentType.AilmentName()));
            }
        }

        private StatusAilmentBase GetAilment(CharacterBase target)
        {
            // Maps the configured type to its ailment class with the same turn count and strength;
            // any other AilmentType yields null, which is then passed on to SufferStatusAilment.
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
                default:
                    return null;
            }
        }
    }
}
