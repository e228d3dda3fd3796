// Stand-in for Unity's audio types: AudioClip (a name and a length) and AudioSource, which records what it plays and makes no sound.
using System.Collections.Generic;

namespace UnityEngine
{
    public sealed class AudioClip : Object
    {
        /// <summary>
        /// 模擬用(Unity には無い): 名前と長さ(秒)だけのクリップ
        /// </summary>
        public AudioClip(string name, float length)
        {
            this.name = name;
            this.length = length;
        }

        public float length { get; }
    }

    public sealed class AudioSource : Behaviour
    {
        [System.NonSerialized]
        private float startTime;

        [System.NonSerialized]
        private bool playing;

        /// <summary>
        /// 模擬用: 鳴らしたクリップ(Play と PlayOneShot)、順に
        /// </summary>
        public readonly List<AudioClip> playedClips = new List<AudioClip>();

        public AudioClip clip { get; set; }

        public bool loop { get; set; }

        /// <summary>
        /// clip を再生中(ループでなければクリップの長さが過ぎるまで)
        /// </summary>
        public bool isPlaying => playing && clip != null && (loop || Time.time - startTime < clip.length);

        public void Play()
        {
            playing = true;
            startTime = Time.time;
            playedClips.Add(clip);
        }

        public void Stop() => playing = false;

        public void PlayOneShot(AudioClip clip) => playedClips.Add(clip);
    }
}

namespace UnityEngine.Audio
{
    /// <summary>
    /// ゲームは名前空間を読み込むだけで使わない
    /// </summary>
    public sealed class AudioMixer : Object
    {
    }
}
