/*
 * Plays the button click on its own source and sound effects on a pool of extra AudioSource
 * components added to this object. A source is enabled while its clip plays and disabled
 * afterwards. Disabled sources are reused before new ones are added, so overlapping effects each
 * get their own source. Volumes come from the sound pref and settings.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.View
{
    public class SoundsManager : HexMB, ISoundsManager
    {
        [SerializeField]
        private MusicManager        musicManager;
        [SerializeField]
        private AudioSource         buttonAudioSource;

        private List<AudioSource>   effectsAudioSources = new List<AudioSource>();

        public MusicManager         MusicManager
        {
            get { return musicManager; }
        }

        public void                 Start()
        {
            AdjustVolume();
        }

        public void                 PlayButtonSound()
        {
            buttonAudioSource.clip = SoundReferences.ButtonClick;
            buttonAudioSource.Play();
        }

        public void                 PlaySoundEffect(AudioClip audioClip)
        {
            var source = GetEffectAudioSource();

            source.clip = audioClip;
            source.Play();

            StartCoroutine(Disable(source, audioClip.length));
        }

        private AudioSource         GetEffectAudioSource()
        {
            // A disabled source is free, and the first one found is taken.
            var source = effectsAudioSources.Find(e => !e.enabled);

            if (source != null)
            {
                source.enabled = true;
                return source;
            }

            source = CreateNewAudioSource();
            effectsAudioSources.Add(source);
            return source;
        }

        private AudioSource         CreateNewAudioSource()
        {
            var source = gameObject.AddComponent<AudioSource>();
            source.playOnAwake = false;
            // A new source takes the current volume when it is created, and AdjustVolume updates
            // it later.
            source.volume = PrefsService.GetBool(Prefs.SoundDisabled, false) ? 0 : Settings.SoundEffectsVolume;
            return source;
        }

        private IEnumerator         Disable(AudioSource source, float length)
        {
            // Waiting in real time ties the release to the clip's actual length even when
            // Time.timeScale is changed or zero.
            yield return new WaitForSecondsRealtime(length);
            source.enabled = false;
        }

        public void                 AdjustVolume()
        {
            bool soundDisabled = PrefsService.GetBool(Prefs.SoundDisabled, false);
            buttonAudioSource.volume = soundDisabled ? 0 : Settings.SoundEffectsVolume;
            foreach (AudioSource source in effectsAudioSources)
                source.volume = soundDisabled ? 0 : Settings.SoundEffectsVolume;
        }
    }
}
