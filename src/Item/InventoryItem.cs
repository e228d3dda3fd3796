/*
 * Holds the state of one inventory slot: while filled, the slot's Image shows the item's sprite;
 * while empty, it is hidden with a null sprite, which Inventory reads as free.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Jalrebex.Item
{
    /// <summary>
    /// インベントリのスロットを操作するクラス
    /// </summary>
    public class InventoryItem : MonoBehaviour
    {
        private Image image;
        [HideInInspector]
        public ItemBehaviour behaviour;
        public bool Enabled { get; private set; }

        private void Awake()
        {
            // Runs in Awake, so each slot starts empty.
            this.image = GetComponent<Image>();
            Diseble();
        }

        private void Diseble()
        {
            image.sprite = null;
            image.enabled = false;

            Enabled = false;
        }

        public void Enable(Sprite sprite, ItemBehaviour behaviour)
        {
            image.sprite = sprite;
            image.enabled = true;

            this.behaviour = behaviour;
            Enabled = true;
        }

        /// <summary>
        /// アイテムスロットをリセットする
        /// スクリプトのインスペクターにイベントを登録できるようにメソッド Use メソッドとして宣言しています
        /// </summary>
        public void Use()
        {
            // Drops the behaviour reference before clearing the image and the flag.
            behaviour = null;
            Diseble();
        }
    }
}
