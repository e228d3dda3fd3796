/*
 * Plays background music and sound effects from one persistent object. Awake builds a BGM source,
 * a default effect source and four numbered effect channels on the same GameObject. PlayBgm always
 * loops on the BGM source, and PlaySe routes by channel number to a channel source or to the
 * default one. Clips come from the BgmSetting and SeSetting assets.
 */
using UnityEngine;
using UnityEngine.Audio;
using UnityEngine.SceneManagement;
using Jalrebex.Utility;

namespace Jalrebex.Sound
{
    /// <summary>
    /// 各アクションに対して音を鳴らすクラス
    /// </summary>
    public class SoundManager : SingletonMonoBehaviour<SoundManager>
    {
        public enum SoundType
        {
            BGM,
            SE
        }

        [SerializeField]
        private BgmSetting bgmSetting;

        [SerializeField]
        private SeSetting seSetting;

        private AudioSource[] sourceSeArray;
        private AudioSource bgmSource;
        private AudioSource seSourceDefault;

        private const int SE_CHANNEL = 4;

        protected override void Awake()
        {
            base.Awake();

            sourceSeArray = new AudioSource[SE_CHANNEL];
            // Kept across scene loads, so all the sources created here carry over to the next
            // scene.
            DontDestroyOnLoad(this);

            bgmSource = gameObject.AddComponent<AudioSource>();
            seSourceDefault = gameObject.AddComponent<AudioSource>();
            for (int channel = 0; channel < SE_CHANNEL; channel++)
            {
                sourceSeArray[channel] = gameObject.AddComponent<AudioSource>();
            }
        }

        /// <summary>
        /// BGMを再生します
        /// </summary>
        public void PlayBgm(BgmType type)
        {
            StopBgm();

            var audioSource = GetAudioSource(SoundType.BGM);
            audioSource.loop = true;
            audioSource.clip = bgmSetting.GetAudioClip(type);
            audioSource.Play();
        }

        public void StopBgm()
        {
            var audioSource = GetAudioSource(SoundType.BGM);
            audioSource.Stop();
        }

        /// <summary>
        /// SEを鳴らします
        /// </summary>
        public void PlaySe(SeType type, int channel = -1)
        {

            // Channels 0 to 3 call Play on their own source, so a new sound cuts the previous one
            // on that channel, as with GET_ITEM and USE_ITEM, which both use channel 2. A value of
            // -1 or any other number uses PlayOneShot on the default source, which lets sounds
            // overlap.
            if (0 <= channel && channel < SE_CHANNEL)
            {
                // チャンネルを指定したとき
                var audioSource = GetAudioSource(SoundType.SE, channel);
                audioSource.clip = seSetting.GetAudioClip(type);
                audioSource.Play();
            }
            else
            {
                // チャンネルの指定がないとき
                var audioSource = GetAudioSource(SoundType.SE, channel);
                audioSource.PlayOneShot(seSetting.GetAudioClip(type));
            }
        }

        private AudioSource GetAudioSource(SoundType type, int channel = -1)
        {
            if (type == SoundType.BGM) return this.bgmSource;
            if (0 <= channel && channel < SE_CHANNEL) return sourceSeArray[channel];
            return this.seSourceDefault;
        }
    }
}
