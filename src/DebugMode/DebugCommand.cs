/*
 * Debug-only toggle: the object disables itself outside development builds, and ToggleDebugWindow
 * flips the debug canvas on and off.
 */
using UnityEngine;

namespace Jalrebex.DebugMode
{
    public class DebugCommand : MonoBehaviour
    {
        [SerializeField]
        GameObject debugCanvas;

        void Start()
        {
            this.gameObject.SetActive(Debug.isDebugBuild);
        }

        public void ToggleDebugWindow()
        {
            this.debugCanvas.SetActive(!this.debugCanvas.activeSelf);
        }
    }
}
