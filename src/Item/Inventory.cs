/*
 * Manages the on-screen item slots and wires each slot's button to a two-step select-then-use
 * flow. A first click highlights the item's target tiles, shows its description and blocks player
 * input. A later click applies the item through ItemBehaviour.Invoke, empties the slot through
 * InventoryItem.Use and may refill it on a recycle roll. CancelSelection puts every filled slot
 * back to the select step and undoes the highlight, so it must run whenever a selection is
 * dropped.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Jalrebex.Dungeon;
using Jalrebex.Dungeon.Map;
using Jalrebex.UI;
using Jalrebex.Utility;
using Jalrebex.Sound;
using Jalrebex.Turn;
using Logger = Jalrebex.Utility.Logger;

namespace Jalrebex.Item
{
    public class Inventory : SingletonMonoBehaviour<Inventory>
    {
        /// <summary>
        /// Image of each slot's Item child, indexed by slot number; a slot counts as empty while
        /// its sprite is null.
        /// </summary>
        private Image[] itemSlots;
        /// <summary>スロット効果発動のためにスロットを選択済みならtrue</summary>
        private bool IsSelected;

        [SerializeField]
        private GameObject description;
        [SerializeField]
        private Text nameDescriptionText;
        [SerializeField]
        private Text descriptionText;

        private void Start()
        {
            List<Image> slots = new List<Image>();
            // Expects children named ItemSlot0, ItemSlot1 and so on, each with an Item child; at
            // the first missing one it logs and returns without assigning itemSlots.
            for (int i = 0; i < this.transform.childCount; i++)
            {
                GameObject slot = GameObject.Find(string.Format("ItemSlot{0}/Item", i));
                if (slot == null)
                {
                    Debug.LogError("ItemSlot" + i + "が見つかりません");
                    return;
                }

                slots.Add(slot.GetComponent<Image>());
            }
            this.itemSlots = slots.ToArray();
        }

        /// <summary>
        /// Fills the given slot, or the first empty one when none is given, and gives its button
        /// the select listener. Returns false without change when every slot is full, even if a
        /// slot was passed in.
        /// </summary>
        public bool GetItem(ItemBehaviour behaviour, Image slot = null)
        {
            if (!EmptyItemSlotExist()) return false;
            if (slot == null) slot = GetEmptyItemSlot();

            Button button = slot.GetComponent<Button>();

            InventoryItem inventoryItem = slot.GetComponent<InventoryItem>();
            inventoryItem.Enable(behaviour.sprite, behaviour);
            button.onClick.AddListener(GetSelectAction(slot, behaviour));

            return true;
        }

        public bool GetItem(Item item, Image slot = null)
        {
            return GetItem(item.Behaviour, slot);
        }

        public void DisableAll()
        {
            foreach (var slot in itemSlots)
            {
                Button button = slot.GetComponent<Button>();
                button.enabled = false;
            }

            // Turning the buttons off is followed by a cancel, which also plays the cancel sound
            // and re-enables player input.
            CancelSelection();
        }

        public void EnableAll()
        {
            foreach (var slot in itemSlots)
            {
                Button button = slot.GetComponent<Button>();
                button.enabled = true;
            }
        }

        /// <summary>
        /// スロットの選択をキャンセルし、範囲表示を消します
        /// </summary>
        public void CancelSelection()
        {
            // Only filled slots are rebuilt: removing all listeners drops any pending use step,
            // and re-adding the select action returns the slot to its first-click state.
            var inventoryItems = itemSlots.Where(i => i.GetComponent<InventoryItem>().Enabled);
            foreach (Image item in inventoryItems)
            {
                Button button = item.GetComponent<Button>();
                ItemBehaviour behaviour = item.GetComponent<InventoryItem>().behaviour;

                button.onClick.RemoveAllListeners();
                button.onClick.AddListener(GetSelectAction(item, behaviour));

                foreach (TileBase target in behaviour.TargetTiles())
                {
                    if (CollisionDetection.Instance.IsUnwalkable(target)) continue;

                    SpriteRenderer spriteRenderer = target.gameObject.GetComponent<SpriteRenderer>();
                    if (DungeonManager.Instance.GetCurrentFloorSetting().IsBossFloor) spriteRenderer.color = Const.BOSSFLOOR_COLOR;
                    else spriteRenderer.color = Const.GROUND_TILE_COLOR;
                }
            }

            description.SetActive(false);
            Input.Player.Instance.Enable();
            SoundManager.Instance.PlaySe(SeType.BUTTON_NEGATIVE);
        }

        private UnityEngine.Events.UnityAction GetSelectAction(Image slot, ItemBehaviour itemBehaviour)
        {
            Button button = slot.GetComponent<Button>();
            // Use step: clears the highlight and the description, applies the item, empties the
            // slot and strips its listeners before the recycle roll.
            UnityEngine.Events.UnityAction useAction = () =>
            {
                foreach (TileBase target in itemBehaviour.TargetTiles())
                {
                    if (CollisionDetection.Instance.IsUnwalkable(target)) continue;

                    SpriteRenderer spriteRenderer = target.gameObject.GetComponent<SpriteRenderer>();
                    if (DungeonManager.Instance.GetCurrentFloorSetting().IsBossFloor) spriteRenderer.color = Const.BOSSFLOOR_COLOR;
                    else spriteRenderer.color = Const.GROUND_TILE_COLOR;
                }

                // IsSelected is reset only here; CancelSelection leaves it unchanged.
                IsSelected = false;
                description.SetActive(false);
                nameDescriptionText.text = string.Empty;
                descriptionText.text = string.Empty;

                itemBehaviour.Invoke();
                slot.GetComponent<InventoryItem>().Use();
                button.onClick.RemoveAllListeners();

                // 使用したときにスキルをリサイクルするか確認
                var player = CollisionDetection.Instance.player;
                // Random.Range with ints returns 0 to 99, so a percentage of 30 refills on 30 of
                // 100 rolls, 0 never does and 100 always does; the refill goes into the same slot
                // that Use just emptied.
                int percentage = player.recycleList[itemBehaviour.kind];
                if (Random.Range(0, 100) < percentage)
                {
                    SoundManager.Instance.PlaySe(SeType.SKILL, 3);
                    Logger.Instance.Info(string.Format(Const.LOG_SKILL_RECYCLE, itemBehaviour.itemName));
                    GetItem(itemBehaviour, slot);
                }

                Input.Player.Instance.Enable();
            };

            // Select step: a click while already selected first cancels the current selection and
            // then carries on to highlight again.
            UnityEngine.Events.UnityAction selectAction = () =>
            {
                SoundManager.Instance.PlaySe(SeType.BUTTON_CHANGE);
                if (IsSelected) CancelSelection();
                else IsSelected = true;

                // During the enemy turn or after the player dies, the click changes only the
                // selection state; no highlight or use step is added.
                if (PlayerTurn.Instance.IsEnemyTurn || CollisionDetection.Instance.player.IsDead) return;

                // 効果を受ける範囲を強調
                foreach (TileBase target in itemBehaviour.TargetTiles())
                {
                    if (CollisionDetection.Instance.IsWalkable(target))
                    {
                        SpriteRenderer spriteRenderer = target.gameObject.GetComponent<SpriteRenderer>();
                        spriteRenderer.color = new Color(1, 0, 0);
                    }
                }

                description.SetActive(true);
                nameDescriptionText.text = itemBehaviour.itemName;
                descriptionText.text = itemBehaviour.description;
                Input.Player.Instance.Disable();

                // The use action is added next to the select action on the same button, so the
                // next click on this slot reaches it.
                button.onClick.AddListener(useAction);
            };

            return selectAction;
        }

        public bool EmptyItemSlotExist()
        {
            return GetEmptyItemSlot() != null;
        }

        /// <summary>
        /// 空のスロットを取得します
        /// スロットがいっぱいのときは null が返ってきます
        /// </summary>
        /// <returns></returns>
        private Image GetEmptyItemSlot()
        {
            // Takes the first slot with no sprite, in slot order; InventoryItem clears the sprite
            // whenever a slot is emptied.
            return itemSlots.FirstOrDefault(x => x.sprite == null);
        }
    }
}
