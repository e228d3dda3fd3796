/*
 * Pairs a display name with a file name, both serialized for the Inspector and exposed only
 * through getters.
 */
using UnityEngine;

namespace Jalrebex.Dungeon {
  [System.Serializable]
  public class DungeonName {
    [SerializeField]
    private string displayName = string.Empty;
    [SerializeField]
    private string fileName = string.Empty; 

    public DungeonName(string displayName, string fileName) {
      this.displayName = displayName;
      this.fileName = fileName;
    }

    public string DisplayName => displayName;

    public string FileName => fileName;
  }
}
