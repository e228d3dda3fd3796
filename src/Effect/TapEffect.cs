/*
 * Persistent tap particle emitter: on each primary mouse press or tap, it moves the particle
 * system to that screen point in world space and emits one particle.
 */
using UnityEngine;

namespace Jalrebex.Effect
{
    public class TapEffect : MonoBehaviour
    {

        [SerializeField]
        ParticleSystem tapEffect;

        [SerializeField]
        Camera cam;

        void Awake()
        {
            DontDestroyOnLoad(this.gameObject);
        }

        // Update is called once per frame
        void Update()
        {
            if (UnityEngine.Input.GetMouseButtonDown(0))
            {
                // With an unrotated camera, forward is (0,0,1), so the point sits ten units in
                // front of the camera.
                Vector3 newPos = this.cam.ScreenToWorldPoint(UnityEngine.Input.mousePosition + this.cam.transform.forward * 10.0f);
                this.tapEffect.transform.position = newPos;
                this.tapEffect.Emit(1);
            }
        }
    }
}
