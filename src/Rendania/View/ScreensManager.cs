/*
 * Switches between menu screens so only one is active: each Show hides the current screen, hands
 * the chosen one this manager and activates it. The menu is shown on Awake. The pick screen
 * methods set the multiplayer flag first, because the pick screen reads it when enabled.
 */
using UnityEngine;

namespace Rendania.View
{
    public class ScreensManager : HexMB, IScreensManager
    {
        public ScreenController     MenuScreen;
        public ScreenController     PickScreen;
        public ScreenController     RankedScreen;
        public CampaignScreen       CampaignScreen;
        private GameObject          current;

        private void Awake()
        {
            Show(MenuScreen);
        }

        public void                 ShowMenu()
        {
            Show(MenuScreen);
        }

        public void                 ShowCampaignScreen()
        {
            GamePlaySettingsService.MultiPlayer = false;
            Show(CampaignScreen);
        }

        public void                 ShowSinglePickScreen()
        {
            GamePlaySettingsService.MultiPlayer = false;
            ShowPickScreen();
        }

        public void                 ShowHotSeatPickScreen()
        {
            GamePlaySettingsService.MultiPlayer = true;
            ShowPickScreen();
        }

        private void                ShowPickScreen()
        {
            Show(PickScreen);
        }

        public void                 ShowRankedScreen()
        {
            Show(RankedScreen);
        }

        private void                Show(ScreenController screen)
        {
            if (current != null)
                current.SetActive(false);

            // Init comes before activation so the screen already has its manager when its OnEnable
            // runs. Showing the current screen again disables and re-enables it, so its OnEnable
            // runs again.
            screen.Init(this);
            screen.gameObject.SetActive(true);
            current = screen.gameObject;
        }
    }
}
