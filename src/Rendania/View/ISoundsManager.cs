/*
 * Sound contract exposing a MusicManager, button and clip playback, and volume adjustment.
 */
using UnityEngine;

namespace Rendania.View
{
    public interface ISoundsManager
    {
        MusicManager MusicManager { get; }

        void PlayButtonSound();
        void PlaySoundEffect(AudioClip audioClip);
        void AdjustVolume();
    }
}
