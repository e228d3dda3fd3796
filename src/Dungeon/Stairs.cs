/*
 * Stairs tile that spawns its prefab under a parent, raised 24 units. It can be hidden, or later
 * shown at an enemy's position and grid coordinates, and Enabled records which state it is in.
 */
using Jalrebex.Character;
using Jalrebex.Dungeon.Map;
using UnityEngine;
using Jalrebex.Utility;

namespace Jalrebex.Dungeon
{
    public class Stairs : TileBase
    {
        public Stairs(TileBase stairs, GameObject stairsPrefab, Transform parent, bool enable) : base(stairs)
        {
            GameObject spawnStairs = Instantiate(stairsPrefab, Const.STAIRS_SIZE, parent, new Vector3());
            spawnStairs.transform.localPosition += new Vector3(0f, 24f, 0f);
            this.Enabled = enable;

            if (!enable)
            {
                this.Disable();
            }
        }

        public bool Enabled { get; private set; }

        public void Disable()
        {
            this.Enabled = false;
            this.gameObject.SetActive(false);
        }

        public void Enable(Enemy enemy)
        {
            this.Enabled = true;
            // Grid coordinates and local position both come from the enemy, so the stairs appear
            // where it stood.
            this.x = enemy.x;
            this.y = enemy.y;
            this.gameObject.transform.localPosition = enemy.transform.localPosition;
            this.gameObject.SetActive(true);
        }
    }
}
