/*
 * Asset that maps each BgmType to a clip assigned in the inspector; SoundManager looks the clip up
 * here each time it starts background music.
 */
using UnityEngine;

namespace Jalrebex.Sound
{
    /// <summary> BGMの設定をするクラス </summary>
    public class BgmSetting : ScriptableObject
    {
        /// <summary>
        /// Each clip is serialized so it can be set on the asset while staying private to code.
        /// </summary>
        [SerializeField]
        private AudioClip title;
        [SerializeField]
        private AudioClip dungeonSelect;
        [SerializeField]
        private AudioClip dungeon;
        [SerializeField]
        private AudioClip boss;
        [SerializeField]
        private AudioClip gameOver;
        [SerializeField]
        private AudioClip clear;

        /// <summary>
        /// Any type without a case, or a clip left unassigned, yields null.
        /// </summary>
        public AudioClip GetAudioClip(BgmType type)
        {
            switch (type)
            {
                case BgmType.TITLE:
                    return title;
                case BgmType.DUNGEON_SELECT:
                    return dungeonSelect;
                case BgmType.DUNGEON:
                    return dungeon;
                case BgmType.BOSS:
                    return boss;
                case BgmType.GAME_OVER:
                    return gameOver;
                case BgmType.CLEAR:
                    return clear;
                default:
                    return null;
            }
        }
    }
}
