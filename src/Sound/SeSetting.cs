/*
 * Asset that maps each SeType to a clip set in the inspector; SoundManager calls GetAudioClip on
 * every PlaySe, whether the sound plays on a fixed channel or as a one-shot.
 */
using UnityEngine;

namespace Jalrebex.Sound
{
    /// <summary> SEの設定をするクラス </summary>
    public class SeSetting : ScriptableObject
    {
        /// <summary>
        /// Twelve private serialized clips, each matched by one case in GetAudioClip and editable
        /// only on the asset.
        /// </summary>
        [SerializeField]
        private AudioClip buttonPositive;
        [SerializeField]
        private AudioClip buttonNegative;
        [SerializeField]
        private AudioClip skill;
        [SerializeField]
        private AudioClip useItem;
        [SerializeField]
        private AudioClip attack;
        [SerializeField]
        private AudioClip dig;
        [SerializeField]
        private AudioClip miss;
        [SerializeField]
        private AudioClip touchStart;
        [SerializeField]
        private AudioClip buttonChange;
        [SerializeField]
        private AudioClip playStart;
        [SerializeField]
        private AudioClip getItem;
        [SerializeField]
        private AudioClip nextFloor;

        /// <summary>
        /// The case order differs from the field order, with DIG handled last, but each type
        /// returns its own field; any other SeType value returns null.
        /// </summary>
        public AudioClip GetAudioClip(SeType type)
        {
            switch (type)
            {
                case SeType.BUTTON_POSITIVE:
                    return buttonPositive;
                case SeType.BUTTON_NEGATIVE:
                    return buttonNegative;
                case SeType.SKILL:
                    return skill;
                case SeType.USE_ITEM:
                    return useItem;
                case SeType.ATTACK:
                    return attack;
                case SeType.MISS:
                    return miss;
                case SeType.TOUCH_START:
                    return touchStart;
                case SeType.BUTTON_CHANGE:
                    return buttonChange;
                case SeType.PLAY_START:
                    return playStart;
                case SeType.GET_ITEM:
                    return getItem;
                case SeType.NEXT_FLOOR:
                    return nextFloor;
                case SeType.DIG:
                    return dig;
                // An unassigned clip also comes back as null, and the caller passes it on to the
                // AudioSource unchanged.
                default:
                    return null;
            }
        }
    }
}
