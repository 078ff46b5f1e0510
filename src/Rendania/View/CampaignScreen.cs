/*
 * Fills the screen's fixed button array from the settings' CampaignMaps, and on a tap records the
 * chosen map with MapService before going to the game or the pick screen.
 */
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;

namespace Rendania.View
{
    /// <summary>
    /// Lists the campaign maps, one button each; buttons beyond the maps are hidden.
    /// </summary>
    public class CampaignScreen : ScreenController
    {
        public Button backButton;
        public Button[] mapButtons;

        private void Start()
        {
            AddButtonEvent(backButton, Back);
            SetupMaps();
        }

        private void SetupMaps()
        {
            List<Model.MapModel> maps = Settings.CampaignMaps;
            // The loop runs over buttons, not maps: with 5 buttons and 3 maps, buttons 3 and 4 are
            // hidden, and with 7 maps, maps 5 and 6 get no button.
            for (int i = 0; i < mapButtons.Length; i++)
            {
                bool hasMap = i < maps.Count;
                mapButtons[i].gameObject.SetActive(hasMap);
                if (!hasMap)
                    continue;

                var label = mapButtons[i].GetComponentInChildren<TextMeshProUGUI>();
                if (label != null)
                    label.text = maps[i].DisplayName;

                // Copied to a local so each lambda captures its own map; capturing i would read
                // the loop's final value.
                Model.MapModel map = maps[i];
                AddButtonEvent(mapButtons[i], () => MapPicked(map));
            }
        }

        /// <summary>
        /// As RankedScreen.OnPlayClicked: a map that defines its players starts at once.
        /// </summary>
        private void MapPicked(Model.MapModel map)
        {
            MapService.SetMapRequest(map);
            if (map.ActorsCount > 0)
                Controller.ShowGame();
            else
                screensManger.ShowSinglePickScreen();
        }

        private void Back()
        {
            screensManger.ShowMenu();
        }
    }
}
