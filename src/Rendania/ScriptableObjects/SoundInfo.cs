/*
 * Editor-created asset holding audio settings; the Range attributes keep the volumes and the
 * music-change threshold between 0 and 1 in the Inspector.
 */
using UnityEngine;

namespace Rendania.ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/SoundInfo")]
    public class SoundInfo : ScriptableObject
    {
        [Range(0f, 1f)]
        public float MusicVolume;
        [Range(0f, 1f)]
        public float AmbientVolume;
        [Range(0f, 1f)]
        public float SoundEffectsVolume;
        [Range(0f, 1f)]
        public float CitiesPercentageToChangeMusic;
        /// <summary>
        /// Unlike the fields above, this value has no range limit.
        /// </summary>
        public float GameResultPopupMusicDelay;
    }
}
