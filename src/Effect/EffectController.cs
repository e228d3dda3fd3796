/*
 * Plays one animation clip on this object's Animator through a playable and tints the sprite. Once
 * the clip's duration has passed, it destroys the playable and the object.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.Experimental.Director;

namespace Jalrebex.Effect
{
    [RequireComponent(typeof(Animator))]
    public class EffectController : MonoBehaviour
    {
        [SerializeField]
        Animator animator;

        [SerializeField]
        SpriteRenderer spriteRenderer;

        [SerializeField]
        AnimationClip forceAnimationClip;

        public void Play(AnimationClip clip, Color color)
        {
            // A clip set in forceAnimationClip overrides whichever clip the caller passes.
            var playable = this.forceAnimationClip == null ? AnimationClipPlayable.Create(clip) : AnimationClipPlayable.Create(this.forceAnimationClip);

            this.spriteRenderer.color = color;
            this.animator.Play(playable);

            StartCoroutine(DelayDestroy(playable));
        }

        IEnumerator DelayDestroy(AnimationClipPlayable playable)
        {
            // Waits for the playable's duration in scaled time, because WaitForSeconds follows
            // Time.timeScale.
            yield return new WaitForSeconds((float)playable.duration);
            playable.Destroy();
            Destroy(this.gameObject);
        }
    }
}
