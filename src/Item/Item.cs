/*
 * A map tile that carries an item. Construction spawns the item's prefab under the given parent
 * and keeps its ItemBehaviour. Get plays the pickup sound on channel 2, hides the item and sets
 * the tile's coordinates to -1.
 */
using UnityEngine;
using Jalrebex.Dungeon.Map;
using Jalrebex.Sound;
using Jalrebex.Utility;

namespace Jalrebex.Item
{
    public class Item : TileBase
    {
        public Item(TileBase tile, GameObject prefab, Transform parent) : base(tile)
        {
            GameObject itemObj = Instantiate(prefab, Const.ITEM_SIZE, parent);
            this.Behaviour = itemObj.GetComponent<ItemBehaviour>();
        }

        public ItemBehaviour Behaviour { get; private set; }

        public void Get()
        {
            SoundManager.Instance.PlaySe(SeType.GET_ITEM, 2);
            this.Behaviour.Get();
            gameObject.SetActive(false);
            x = y = -1;
        }
    }
}
