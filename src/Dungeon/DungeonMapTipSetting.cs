/*
 * Holds Inspector-serialized prefabs for the floor, path, wall and two outer wall tile kinds, plus
 * a ground and a wall color. DungeonManager fetches one per dungeon mode and hands it to
 * DungeonGenerator and MapGenerator.
 */
using UnityEngine;

namespace Jalrebex.Dungeon {
  [System.Serializable]
  public class DungeonMapTipSetting {
    [SerializeField]
    private GameObject mapTile;

    [SerializeField]
    private GameObject pathTile;

    [SerializeField]
    private GameObject mapWallTile;

    [SerializeField]
    private GameObject mapNearAroundWallTile;

    [SerializeField]
    private GameObject mapAroundWallTile;

    [SerializeField]
    private Color groundColor;

    [SerializeField]
    private Color wallColor;

    /// <summary>
    /// These are getters only; the values come from serialization and nothing in this class changes
    /// them.
    /// </summary>
    public GameObject MapTile => this.mapTile;
    public GameObject PathTile => this.pathTile;
    public GameObject MapWallTile => this.mapWallTile;
    public GameObject MapNearAroundWallTile => this.mapNearAroundWallTile;
    public GameObject MapAroundWallTile => this.mapAroundWallTile;
    public Color GroundColor => this.groundColor;
    public Color WallColor => this.wallColor;
  }
}
