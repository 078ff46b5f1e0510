/*
 * Records per-game stats from game start: the start time, a power usage counter and the human
 * faction. When the game finishes it passes the result and the power usage to the player state
 * service.
 */
using UnityEngine;

namespace Rendania.Services
{
    public class GameStatsService : Service, IGameStatsService
    {
        private class GameStats
        {
            public float startTime;
            public int powerUsage;
            public Faction playerFaction;
        }

        private GameStats stats;

        public GameStatsService()
        {
        }

        /// <summary>
        /// Uses unscaled time, so pausing or changing the time scale does not affect it. Reading it
        /// before OnGameStart fails, because stats is created only there.
        /// </summary>
        public float GameTime => Time.unscaledTime - stats.startTime;

        public int PowerUsage { get => stats.powerUsage; set => stats.powerUsage = value; }
        public Faction PlayerFaction { get => stats.playerFaction; private set => stats.playerFaction = value; }

        public override void OnGameStart()
        {
            stats = new GameStats();
            stats.startTime = Time.unscaledTime;
            // Takes the first human faction, and throws if there is none.
            stats.playerFaction = Services.FactionService.GetHumanPlayers()[0];
        }

        public void GameFinished(bool playerWon)
        {
            Services.PlayerStateService.GameFinished(playerWon, PowerUsage);
        }
    }
}
