/*
 * Chooses the music and ambient clips from game events: menu music in the menu scene, ambient
 * sound once a map is ready, and light music at game start. It switches to fight music once a city
 * capture leaves one faction holding enough of the towns, and plays delayed menu music when the
 * game ends. Volumes come from prefs and settings and can be applied again through AdjustVolume.
 */
using System.Collections.Generic;
using System.Linq;
using Rendania.Controller;
using Rendania.Services;
using UnityEngine;
using UnityEngine.SceneManagement;

namespace Rendania.View
{
    public class MusicManager : HexMB
    {
        public AudioSource  musicSource;
        public AudioSource  ambientSource;

        /// <summary>
        /// Scratch space for GetCitiesOwnedByBestFaction, cleared on each use instead of being
        /// rebuilt; keys are compared with FactionComparer.
        /// </summary>
        private Dictionary<Faction,int> citiesCounterCache 
                = new Dictionary<Faction, int>(new FactionComparer());

        private void        Start()
        {
            AdjustVolume();
            SubscribeForEvents();

            // Called directly because the scene already loaded at start raised no change event, so
            // menu music would not start otherwise.
            OnSceneChange();
        }

        public void         AdjustVolume()
        {
            bool musicDisabled = PrefsService.GetBool(Prefs.MusicDisabled, false);
            // One music pref mutes both the music and the ambient source.
            musicSource.volume = musicDisabled ? 0 : Settings.MusicVolume;
            ambientSource.volume = musicDisabled ? 0 : Settings.AmbientVolume;
        }

        private void        SubscribeForEvents()
        {
            Controller.Services.OnSceneChange += OnSceneChange;
            Controller.Services.OnMapReady += OnMapReady;
            Controller.Services.OnGameStart += OnGameStart;
            Controller.Services.OnGameEnd += OnGameEnd;
        }

        private void        OnSceneChange()
        {
            if (SceneManager.GetActiveScene().buildIndex == SceneLoader.Menu)
                PlayMusic(SoundReferences.MusicMenu);
        }

        private void        OnMapReady()
        {
            musicSource.Stop();
            ambientSource.clip = SoundReferences.Ambient;
            ambientSource.Play();
        }

        private void        OnGameStart()
        {
            PlayMusic(SoundReferences.MusicLight);
            // Capture events are only listened to from game start, so captures before that never
            // switch the music.
            Controller.Services.CitiesService.OnCityTaken += OnCityTaken;
        }

        private void        OnCityTaken(IField field, Faction attackerFaction, bool captured)
        {
            if (ShouldStartFightMusic(attackerFaction))
                SwitchToFightMusic();
        }

        private void        SwitchToFightMusic()
        {
            SoundsManager.PlaySoundEffect(SoundReferences.MusicShift);
            PlayMusic(SoundReferences.MusicFight);
        }

        private void        PlayMusic(AudioClip clip)
        {
            // Asking for the clip that is already playing leaves it running instead of restarting
            // it.
            if (musicSource.clip == clip && musicSource.isPlaying) return;

            musicSource.clip = clip;
            musicSource.Play();
        }

        private bool        ShouldStartFightMusic(Faction attackerFaction)
        {
            // While the fight clip is set, later captures do not trigger the switch or its shift
            // sound again.
            return musicSource.clip != SoundReferences.MusicFight && EnoughCitiesToSwithMusic(attackerFaction);
        }

        private bool        EnoughCitiesToSwithMusic(Faction attackerFaction)
        {
            return GetConqueredCitiesPercentage(attackerFaction) >= Settings.CitiesPercentageToChangeMusic;
        }

        private float       GetConqueredCitiesPercentage(Faction attackerFaction)
        {
            // Example: with 10 towns and the leading faction at 4, counting the attacker's extra
            // one, the result is 0.4, which is compared with the settings threshold.
            return (float)GetCitiesOwnedByBestFaction(attackerFaction) / CitiesService.Towns.Count;
        }

        private int         GetCitiesOwnedByBestFaction(Faction attackerFaction)
        {
            citiesCounterCache.Clear();

            for (int i = 0; i < CitiesService.Towns.Count; i++)
            {
                Faction faction = CitiesService.Towns[i].FactionMember.Faction;
                // Unowned towns carry the neutral faction and are not counted for anyone.
                if (faction == Faction.Neutral) continue;
 
                if (!citiesCounterCache.ContainsKey(faction))
                    citiesCounterCache.Add(faction, 0);

                citiesCounterCache[faction]++;
            }

            if (!citiesCounterCache.ContainsKey(attackerFaction))
                citiesCounterCache.Add(attackerFaction, 0);

            // The attacker gets one city on top of its count, and is added with zero first if it
            // holds none, so it always takes part in the maximum.
            citiesCounterCache[attackerFaction]++;
            
            return citiesCounterCache.Values.Max();
        }

        private void        OnGameEnd()
        {
            // If menu music is already playing it is left alone; otherwise both sources stop and
            // the menu clip starts after the result popup delay.
            if (musicSource.clip == SoundReferences.MusicMenu && musicSource.isPlaying) return;
            ambientSource.Stop();
            musicSource.Stop();
            musicSource.clip = SoundReferences.MusicMenu;
            musicSource.PlayDelayed(Settings.GameResultPopupMusicDelay);
        }
    }
}
