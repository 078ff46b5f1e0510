using UnityEngine.UI;

namespace Rendania.View
{
    /// <summary>
    /// The main menu: one button per game mode, plus the settings popup.
    /// </summary>
    public class MenuScreen : ScreenController
    {
        public Button singlePlayerButton, hotSeatButton, rankedButton, campaignButton, settingsButton;

        /// <summary>
        /// The handlers read screensManger only when tapped, since the manager may inject itself
        /// after Awake.
        /// </summary>
        private void Awake()
        {
            AddButtonEvent(singlePlayerButton, ShowSinglePlayer);
            AddButtonEvent(hotSeatButton, ShowHotSeat);
            AddButtonEvent(rankedButton, ShowRanked);
            AddButtonEvent(campaignButton, ShowCampaign);
            AddButtonEvent(settingsButton, ShowSettings);
        }

        private void ShowSinglePlayer()
        {
            MapService.SetRandomMapRequest(MapService.MapRandom.Next());
            screensManger.ShowSinglePickScreen();
        }

        private void ShowHotSeat()
        {
            MapService.SetRandomMapRequest(MapService.MapRandom.Next());
            screensManger.ShowHotSeatPickScreen();
        }

        private void ShowRanked()
        {
            screensManger.ShowRankedScreen();
        }

        private void ShowCampaign()
        {
            screensManger.ShowCampaignScreen();
        }

        private void ShowSettings()
        {
            PopupsService.ShowMenuSettins();
        }
    }
}
