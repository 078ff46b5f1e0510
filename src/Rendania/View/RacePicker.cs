/*
 * Holds the race buttons of the pick screen. Setup locks races the player does not own or the map
 * does not allow, picks a default race and scrolls the list to it. Each pick tells the pick
 * screen, plays the race's pick sound and saves the button's index as the last choice. The default
 * is the map's fixed race when the map restricts races, and otherwise the saved index.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Rendania.Services;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class RacePicker : HexMB
    {
        public List<RaceButton> RaceButtons;
        public ScrollRect       scrollRect;

        [Header("Scrolling animation")]
        public EasingFunc       easing;
        public float            scrollingAnimTime;

        private RaceButton      picked;
        private PickScreen      pickScreen;

        public Race             GetPickedRace()
        {
            // With nothing picked yet, the first button's race is returned.
            return picked != null ? picked.race : RaceButtons[0].race;
        }

        public void             Setup(PickScreen pickScreen)
        {
            this.pickScreen = pickScreen;
            picked = null;

            foreach (RaceButton button in RaceButtons)
            {
                button.UnPick();
                button.SetOnClick(OnClick);
                if (!IsAvaiable(button.race))
                    button.Lock();
            }

            // Picking a button also clears its locked text, so the default button ends up
            // clickable even if it was locked just above.
            Pick(RaceButtons[GetDefaultRace()]);
            ShowScrollAnimation();
        }

        public void             OnClick(RaceButton button)
        {
            Pick(button);
        }

        private void            UnPick()
        {
            if (picked != null)
                picked.UnPick();

            picked = null;
        }

        private void            Pick(RaceButton button)
        {
            // Picking the current button again does nothing, so no sound plays and nothing is
            // saved.
            if (button == picked)
                return;

            UnPick();

            picked = button;
            picked.Pick();

            pickScreen.RacePicked(button.race);
            SoundsManager.PlaySoundEffect(SoundReferences.GetPickSoundFor(button.race));
            SaveLastPicked(RaceButtons.IndexOf(button));
        }

        private bool            IsAvaiable(Race race)
        {
            return PlayerStateService.RaceOwned(race) && RaceAvaiableOnMap(race);
        }

        private bool            RaceAvaiableOnMap(Race race)
        {
            if (!MapModelService.RacesRestricted)
                return true;

            return MapModelService.PlayersRace == race;
        }

        private void            ShowScrollAnimation()
        {
            if (RaceButtons.IndexOf(picked) == 0)
                scrollRect.vertical = true;
            else
                StartCoroutine(ScrollAnimation());
        }

        private IEnumerator     ScrollAnimation()
        {
            scrollRect.vertical = false;

            float progress = 0f;
            float startTime = Time.time;
            // Example: with 4 buttons and index 2 picked, the target is 2/3, so the list ends at a
            // normalized position of 1 - 0.667 = 0.333, where 1 is the top.
            float targetRatio = 1 / (RaceButtons.Count - 1f) * RaceButtons.IndexOf(picked);
            Func<float, float> easingFunc = Easing.GetEasingFunc(easing);

            // Progress is clamped to 1 once the animation time has passed, which ends the loop;
            // the eased value is clamped as well in case the easing leaves the 0 to 1 range.
            while (!Mathf.Approximately(progress, 1))
            {
                float elapsed = Time.time - startTime;
                progress = Mathf.Clamp01(elapsed / scrollingAnimTime);
                scrollRect.verticalNormalizedPosition =
                        1f - Mathf.Clamp01(easingFunc(progress) * targetRatio);
                yield return null;
            }

            scrollRect.vertical = true;
        }

        private void            SaveLastPicked(int index)
        {
            PrefsService.SetInt(Prefs.LastRace, index);
        }

        private int             GetDefaultRace()
        {
            return MapModelService.RacesRestricted ?
                    GetIndexOf(MapModelService.PlayersRace) :
                    GetLastPickedRace();
        }

        private int             GetIndexOf(Race race)
        {
            // FindIndex gives -1 when no button has that race.
            return RaceButtons.FindIndex(rb => rb.race == race);
        }

        private int             GetLastPickedRace()
        {
            int lastRace = PrefsService.GetInt(Prefs.LastRace, 0);
            // A saved index past the end of the list, for example 5 with 4 buttons, falls back to
            // 0.
            return lastRace < RaceButtons.Count ? lastRace : 0;
        }
    }
}
