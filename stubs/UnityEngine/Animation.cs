// Stand-in for Unity's animation types: Animator (records what it was told to play), AnimationClip, and the
// experimental Director's AnimationClipPlayable. No frames are sampled.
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

    public sealed class Animator : Behaviour
    {
        public float speed { get; set; } = 1f;

        /// <summary>
        /// 模擬用: 最後に再生したステート名(クリップなら名前)
        /// </summary>
        [field: System.NonSerialized]
        public string state { get; private set; }

        /// <summary>
        /// 模擬用: 最後に引いたトリガー
        /// </summary>
        [field: System.NonSerialized]
        public string trigger { get; private set; }

        public void Play(string stateName, int layer, float normalizedTime) => state = stateName;

        public void Play(AnimationClipPlayable playable) => state = playable.clip?.name;

        public void SetTrigger(string name) => trigger = name;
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
