/*
 * Ranked map choice screen: each map from the settings goes into a slot. Picking one swaps the
 * description panel for that map's ranking window and shows the play button, which opens the
 * single-player pick screen. The play button stays hidden until a map is picked, and it is hidden
 * again whenever the screen is disabled.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class RankedScreen : ScreenController
    {
        public Button                           backButton;
        public Button                           playButton;
        public Screens.RankedScreen.RankedMapSlot[]      slots;
        public Screens.RankedScreen.RankingWindow   ranking;
        public GameObject                       descPanel;

        public void                             Start()
        {
            SetupMaps();
            SetupButtons();
            SwitchPlay(false);
        }

        public void                             OnDisable()
        {
            SwitchPlay(false);
        }

        private void                            SetupMaps()
        {
            List<Model.MapModel> maps = Settings.RankedMaps;
            for (int i = 0; i < maps.Count; i++)
            {
                // Maps beyond the slot count are not shown, and slots beyond the map count are not
                // set up.
                if (i < slots.Length)
                    slots[i].Setup(maps[i], MapPicked);
            }
        }

        private void                            MapPicked(Model.MapModel mapModel)
        {
            SwitchPannels(true);
            ranking.Show(mapModel);
            SwitchPlay(true);
        }

        private void                            SetupButtons()
        {
            // These listeners are added in Start, which runs once per component, so showing the
            // screen again does not add them twice.
            backButton.onClick.AddListener(screensManger.ShowMenu);
            playButton.onClick.AddListener(screensManger.ShowSinglePickScreen);
        }

        private void                            OnPlayClicked()
        {
            if (MapService.Model.ActorsCount > 0)
                Controller.ShowGame();
            else
                screensManger.ShowSinglePickScreen();
        }

        private void                            SwitchPlay(bool active)
        {
            playButton.gameObject.SetActive(active);
        }

        private void                            SwitchPannels(bool rankingActive)
        {
            ranking.gameObject.SetActive(rankingActive);
            descPanel.SetActive(!rankingActive);
        }
    }
}
