/*
 * Creates the TapEffect object once, renaming it to strip the (Clone) suffix so later lookups by
 * the name TapEffect find it.
 */
using UnityEngine;

namespace Jalrebex.Effect
{
    public class CreateTapEffect : MonoBehaviour
    {
        [SerializeField]
        GameObject tapEffect;

        void Awake()
        {
            GameObject tapEffectInstance = GameObject.Find("TapEffect");

            if (tapEffectInstance == null)
            {
                tapEffectInstance = Instantiate(this.tapEffect);
                tapEffectInstance.name = "TapEffect";
            }
        }
    }
}
