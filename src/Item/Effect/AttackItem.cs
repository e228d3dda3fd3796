/*
 * Deals random damage to every target of the item, credits the player as the attacker, and logs
 * the use once plus one line per hit.
 */
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Item.effect
{

    public class AttackItem : ItemBehaviour
    {
        [SerializeField]
        private int damageLowerLimit;
        [SerializeField]
        private int damageUpperLimit;

        [SerializeField]
        private bool isAllRandom;

        protected override void Use()
        {
            var damage = 0;
            // When isAllRandom is false, one roll is shared by every target; when it is true, each
            // target gets its own roll inside the loop.
            if (!isAllRandom)
            {
                // Unity's integer Random.Range excludes its upper bound, so the +1 makes
                // damageUpperLimit reachable; limits 3 and 5 give 3, 4 or 5.
                damage = Random.Range(damageLowerLimit, damageUpperLimit + 1);
            }

            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_USE, itemName));

            foreach (var target in Targets)
            {
                if (isAllRandom)
                {
                    damage = Random.Range(damageLowerLimit, damageUpperLimit + 1);
                }
                target.SufferDamage(CollisionDetection.Instance.player, damage);
                SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_DAMAGE, target.CharacterName, damage));
            }

        }
    }
}
