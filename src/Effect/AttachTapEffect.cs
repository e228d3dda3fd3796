/*
 * Switches this canvas to Screen Space - Camera, rendered by the Camera child of the TapEffect
 * object. That object must already exist when Start runs, which CreateTapEffect ensures in Awake.
 */
using UnityEngine;

namespace Jalrebex.Effect
{

    [RequireComponent(typeof(Canvas))]
    public class AttachTapEffect : MonoBehaviour
    {
        Canvas canvas;
        // Use this for initialization
        void Start()
        {
            this.canvas = this.GetComponent<Canvas>();
            GameObject tapEffectInstance = GameObject.Find("TapEffect");

            this.canvas.renderMode = RenderMode.ScreenSpaceCamera;
            this.canvas.worldCamera = tapEffectInstance.transform.FindChild("Camera").GetComponent<Camera>();

        }
    }
}
