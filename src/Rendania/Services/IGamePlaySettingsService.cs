/*
 * Pre-game choices: a multiplayer flag, the human player count, the difficulty and a race per
 * player index, with Reset.
 */
namespace Rendania.Services
{
    public interface IGamePlaySettingsService : IService
    {
        bool MultiPlayer { get; set; }

        int HumanPlayers { get; set; }

        Difficulty Difficulty { get; set; }

        Race GetRaceFor(int playerIndex);
        
        void SetRaceFor(int playerIndex, Race race);

        void Reset();

    }    
}
