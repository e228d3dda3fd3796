/*
 * Damages every target like an attack item and heals the player by a percentage of the damage
 * rolled. The heal is added up per target during the loop and applied once after it, only if there
 * was at least one target.
 */
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    //ダメージを与えると共に、与えたダメージの何割かを回復するアイテム
    public class BloodSuckerItem : ItemBehaviour
    {
        //与えるダメージの下限値
        [SerializeField]
        private int damageLowerLimit;

        //与えるダメージの上限値
        [SerializeField]
        private int damageUpperLimit;

        //与えるダメージが毎回ランダムかどうかを判定する
        [SerializeField]
        private bool isAllRandom;

        //与えたダメージを回復の何パーセントを回復するか
        [SerializeField]
        private int effectSize;


        protected override void Use()
        {
            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_USE, itemName));

            var damage = 0;
            if (!isAllRandom)
            {
                damage = Random.Range(damageLowerLimit, damageUpperLimit + 1);
            }

            var healQuantity = 0;

            foreach (var target in Targets)
            {
                if (isAllRandom)
                {
                    damage = Random.Range(damageLowerLimit, damageUpperLimit + 1);
                }

                // Rounded up per target from the rolled damage; with 7 damage and effectSize 30,
                // 2.1 becomes 3, and two such targets give 6.
                healQuantity += Mathf.CeilToInt(damage * (effectSize / 100f));
                target.SufferDamage(CollisionDetection.Instance.player, damage);
                SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_DAMAGE, target.CharacterName, damage));
            }

            // With no targets there is no heal and no heal log line.
            if (Targets.Count != 0)
            {
                Player.Heal(healQuantity);
                SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_BLOOD_SUCKER, healQuantity));
            }
        }
    }
}
