/*
 * Draws a skill of the configured rarity from the shared lot box and gives it to the player. If
 * the skill is also among the current level-up prizes, it is swapped out for a fresh draw.
 */
using Jalrebex.Character.Skill;
using Jalrebex.Dungeon;
using Jalrebex.Utility;
using System.Linq;
using Jalrebex.Turn;
using UnityEngine;

namespace Jalrebex.Item.Effect
{
    // スキルガチャを回すアイテム
    public class SkillGetItem : ItemBehaviour
    {
        [SerializeField]
        private SkillRarity rarity;

        protected override void Use()
        {
            // The draw happens before the use is logged; a null result means no skill of that
            // rarity was available and is logged instead.
            var prize = SingletonMonoBehaviour<SettingPool>.Instance.LotBox.Draw(rarity);

            SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_USE, itemName));
            if (prize == null)
            {
                SingletonMonoBehaviour<Logger>.Instance.Info(Const.LOG_ITEM_NOT_GET_SKILL);
            }
            else
            {
                SingletonMonoBehaviour<Logger>.Instance.Info(string.Format(Const.LOG_ITEM_GET_SKILL, prize.Skill.SkillName));
                Player.AddSkill(prize.Skill);
                // Pick is called with the prize already granted to the player.
                SingletonMonoBehaviour<SettingPool>.Instance.LotBox.Pick(prize);

                // Every prize with the same skill is dropped and one replacement is drawn against
                // the remaining prizes and the boss-floor flag; from [A, B, C], getting B leaves
                // [A, C] plus the new draw.
                if (SingletonMonoBehaviour<DungeonManager>.Instance.PrizeList.Any((p) => p.Skill.Equals(prize.Skill)))
                {
                    var prizes = SingletonMonoBehaviour<DungeonManager>.Instance.PrizeList.Where((p) => !p.Skill.Equals(prize.Skill)).ToList();
                    prizes.Add(SingletonMonoBehaviour<SettingPool>.Instance.LotBox.Draw(prizes, SingletonMonoBehaviour<DungeonManager>.Instance.IsBossFloor()));
                    SingletonMonoBehaviour<DungeonManager>.Instance.PrizeList = prizes;
                }
            }
        }
    }
}
