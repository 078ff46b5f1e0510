/*
 * Per-game stats: GameTime, the player faction, a settable power usage count, and a game-finished
 * report.
 */
namespace Rendania.Services
{
    public interface IGameStatsService : IService
    {
        float GameTime { get; }

        Faction PlayerFaction { get; }
        
        int PowerUsage { get; set; }

        void GameFinished(bool playerWon);
    }   
}
