/*
 * Walks the main menu and its settings through Boot.Run taps and the text dumps from "show". The
 * first test checks that the menu lists its five buttons and a label, then opens each screen and
 * uses that screen's Back to reach the next. The second test turns the settings toggles over,
 * checks that battery saving drops the frame rate target to 30, and restarts. After the restart it
 * checks that the rate and all three toggle states are read back.
 */
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class MenuTests
    {
        [Fact]
        public void StartReachesTheMainMenuAndItsScreens()
        {
            Boot.Fresh();
            string menu = Boot.Run("show MenuScreen");
            // Each button must appear in the dump marked as a button.
            foreach (string button in new[] { "SinglePlayer", "HotSeat", "Ranked", "Campaign", "Settings" })
                Assert.Contains(button + " (button)", menu);
            Assert.Contains("Label \"Single player\"", menu);

            // Each line starts from the menu: Back on the screen opened before returns to the
            // menu, and the next tap opens another screen.
            Assert.Contains("MiddlePannelSingle", Boot.Run("tap SinglePlayer", "show PickScreen"));
            Assert.Contains("MenuScreen", Boot.Run("tap PickScreen/Back", "show Canvas"));
            Assert.Contains("MiddlePannelHotSeat", Boot.Run("tap HotSeat", "show PickScreen"));
            Assert.Contains("RankedScreen", Boot.Run("tap PickScreen/Back", "tap Ranked", "show Canvas"));
            Assert.Contains("CampaignScreen", Boot.Run("tap RankedScreen/Back", "tap Campaign", "show Canvas"));
            Assert.Contains("MenuPopup", Boot.Run("tap CampaignScreen/Back", "tap Settings", "show Canvas"));
        }

        [Fact]
        public void SettingsTogglesAreSavedAndReadBackOnANewStart()
        {
            Boot.Fresh();
            // A fresh start has Sound and Music on and SaveBattery off, so toggling each flips it
            // to the state asserted after the restart.
            Boot.Run("tap Settings", "toggle MenuPopup/Sound", "toggle MenuPopup/Music", "toggle MenuPopup/SaveBattery");
            Assert.Equal(30, Application.targetFrameRate);

            // The second start must get its values from what was saved, since nothing is toggled
            // again before the checks.
            Boot.Again();
            Assert.Equal(30, Application.targetFrameRate);
            string popup = Boot.Run("tap Settings", "show MenuPopup");
            Assert.Contains("Sound (toggle off", popup);
            Assert.Contains("Music (toggle off", popup);
            Assert.Contains("SaveBattery (toggle on", popup);
        }
    }
}
