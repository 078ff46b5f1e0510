/*
 * Reports menu, restart and game-result events to Unity Analytics. MapData tags each event with
 * the current map's name and seed.
 */
using System.Collections.Generic;
using UnityEngine.Analytics;

namespace Rendania.Services
{
    /// <summary>
    /// Sends the menu, restart and game-result events to the engine's analytics.
    /// </summary>
    public class AnalyticsService : Service, IAnalyticsService
    {
        public void MenuPushed()
        {
            Analytics.CustomEvent("MenuPushed", MapData());
        }

        public void RestartPushed()
        {
            Analytics.CustomEvent("RestartPushed", MapData());
        }

        public void AnalyzeGameResult(bool playerWon)
        {
            var data = MapData();
            // Each MapData call builds a new dictionary, so these result-only keys never reach the
            // menu or restart events.
            data["playerWon"] = playerWon;
            data["turns"] = Services.TurnService.TurnCount;
            data["difficulty"] = Services.GamePlaySettingsService.Difficulty.ToString();
            Analytics.CustomEvent("GameResult", data);
        }

        private Dictionary<string, object> MapData()
        {
            var map = Services.MapService;
            return new Dictionary<string, object>
            {
                { "map", map.IsRankedMap || map.IsCampaignMap ? map.MapName : "random" },
                { "seed", map.MapSeed }
            };
        }
    }
}
