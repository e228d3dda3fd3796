/*
 * Base class for usable items. Subclasses supply Use, while the base decides range, targets and
 * target tiles from the item's kind and the player's upgrades. Invoke runs when an item is spent:
 * it plays the sound, grants the linked skill, applies Use, spawns effects on every target tile,
 * reports the use to the player and ends the player turn. Get only logs the pickup and hides the
 * map sprite, which Start caches.
 */
using UnityEngine;
using Jalrebex.Character;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.Effect;
using Jalrebex.Sound;
using Jalrebex.Turn;
using Jalrebex.Utility;
using System.Collections.Generic;
using System.Linq;
using Logger = Jalrebex.Utility.Logger;

namespace Jalrebex.Item
{
    public abstract class ItemBehaviour : MonoBehaviour
    {
        /// <summary> アイテムの名前 </summary>
        public string itemName;
        /// <summary> アイテムのスプライト </summary>
        public Sprite sprite;
        /// <summary> 種類 </summary>
        public ItemKind kind;
        /// <summary> アイテムの説明文 </summary>
        public string description = "素敵な説明";

        public EffectController effController;
        /// <summary> 効果発生地点のスプライトアニメーション </summary>
        public AnimationClip effectClip;
        /// <summary> アニメーションの色 </summary>
        public Color effectColor = Color.white;

        /// <summary> このアイテムを使用したときに獲得できるスキル </summary>
        public Character.Skill.SkillSettingBase skillSetting;
        private SpriteRenderer spriteRenderer;

        /// <summary>
        /// アイテムを使った時の効果
        /// </summary>
        protected abstract void Use();

        /// <summary>
        /// Scroll range is 1, or 2 with the scroll upgrade; stone range is 3, or 4 with the stone
        /// upgrade; any other kind has range 0.
        /// </summary>
        protected int EffectRange
        {
            get
            {
                switch (kind)
                {
                    case ItemKind.SCROLL:
                        return 1 + (Player.advancedEffectRange[ItemKind.SCROLL] ? 1 : 0);
                    case ItemKind.STONE:
                        return 3 + (Player.advancedEffectRange[ItemKind.STONE] ? 1 : 0);
                    default:
                        return 0;
                }
            }
        }

        protected Player Player { get { return CollisionDetection.Instance.player; } }

        /// <summary>
        /// Scrolls hit the enemies around the player and stones hit the nearby enemies within
        /// EffectRange; every other kind targets only the player.
        /// </summary>
        protected List<CharacterBase> Targets
        {
            get
            {
                switch (kind)
                {
                    case ItemKind.SCROLL:
                        return CollisionDetection.Instance.GetArroundEnemies(CollisionDetection.Instance.player, EffectRange);
                    case ItemKind.STONE:
                        return CollisionDetection.Instance.CollectNearEnemies(CollisionDetection.Instance.player, EffectRange);
                    default:
                        List<CharacterBase> targets = new List<CharacterBase>();
                        targets.Add(Player);
                        return targets;
                }
            }
        }

        public List<TileBase> TargetTiles()
        {
            List<TileBase> targets = new List<TileBase>();
            switch (kind)
            {
                case ItemKind.SCROLL:
                    var tiles = CollisionDetection.Instance.GetTilesOfSquarebleRange(CollisionDetection.Instance.player, EffectRange);
                    // The player's own position is dropped from the square area, so scroll tiles
                    // exclude the player.
                    return tiles.Where(t => !t.Equals(CollisionDetection.Instance.player)).ToList();
                case ItemKind.STONE:
                    // Stone tiles come from one CollectNearWalkableTiles call per distance from 1
                    // to EffectRange, three calls at range 3, added to one list.
                    for (int range = 1; range <= EffectRange; range++)
                    {
                        var tileList = CollisionDetection.Instance.CollectNearWalkableTiles(CollisionDetection.Instance.player, range);
                        targets.AddRange(tileList);
                    }
                    break;
                default:
                    targets.Add(CollisionDetection.Instance.FindTile(CollisionDetection.Instance.player));
                    break;
            }

            return targets;
        }

        private void Start()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
            spriteRenderer.sprite = sprite;
        }

        protected void SkillGet()
        {
            // Items without a skill setting grant nothing.
            if (skillSetting == null) return;

            var skill = skillSetting.GetSkill();
            Logger.Instance.Info(string.Format(Const.LOG_ITEM_COMMON_SKILL_GET, skill.SkillName));
            Player.AddSkill(skill);
        }

        public void Invoke()
        {
            SoundManager.Instance.PlaySe(SeType.USE_ITEM, 2);

            SkillGet();

            // Use runs after the skill is granted and before the effects, and the turn ends last,
            // so Use acts while it is still the player's turn.
            Use();

            // エフェクトを発生させる
            Effect();

            Player.UseItem();
            PlayerTurn.Instance.EndPlayerTurn(Const.ITEM_DURATION);
        }

        protected void Effect()
        {
            // Without a clip no effect is spawned; with one, each target tile gets its own
            // EffectController child playing the clip tinted with effectColor.
            if (effectClip == null) return;

            foreach (TileBase tile in TargetTiles())
            {
                EffectController ins = Instantiate(effController, tile.gameObject.transform, false);
                ins.Play(effectClip, effectColor);
            }
        }

        public void Get()
        {
            Logger.Instance.Info(string.Format(Const.LOG_ITEM_GET, this.itemName));
            this.spriteRenderer.enabled = false;
        }
    }
}
