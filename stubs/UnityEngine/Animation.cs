// Stand-in for Unity's animation types: Animator, AnimationClip, and the experimental Director's
// AnimationClipPlayable. No frames are sampled.
using UnityEngine.Experimental.Director;

namespace UnityEngine
{
    public sealed class AnimationClip : Object
    {
        /// <summary>
        /// 模擬用(Unity には無い): 名前と長さ(秒)だけのクリップ
        /// </summary>
        public AnimationClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    /// <summary>
    /// All Animator methods here do nothing, unlike Unity's, which play states or playables and set
    /// triggers.
    /// </summary>
    public sealed class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        public void Play(string stateName, int layer, float normalizedTime)
        {
        }

        public void Play(AnimationClipPlayable playable)
        {
        }

        public void SetTrigger(string name)
        {
        }
    }
}

namespace UnityEngine.Experimental.Director
{
    public sealed class AnimationClipPlayable
    {
        internal AnimationClip clip;

        public static AnimationClipPlayable Create(AnimationClip clip) => new AnimationClipPlayable { clip = clip };

        /// <summary>
        /// クリップの長さ(秒)。破棄したあとは 0
        /// </summary>
        public double duration => clip == null ? 0 : clip.length;

        public void Destroy() => clip = null;
    }
}
