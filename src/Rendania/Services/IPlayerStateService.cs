/*
 * Player profile: owned races, nickname, ranked personal bests per map hash, and game results with
 * the number of powers used. ReplaceRankedScore takes both the new and the old score.
 */
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    public interface IPlayerStateService : IService
    {
        List<Race> GetOwnedRaces();

        bool RaceOwned(Race race);

        bool HasNick();
        
        string GetNick();
        
        void SetNewNick(string newNick);

        RankedScoreState GetPersonalBestFor(string mapHash);

        void ReplaceRankedScore(RankedScoreState newScore, RankedScoreState oldScore);
        
        void GameFinished(bool playerWon, int powersUsed);
        
        string GetProgressDescriptionFor(Race race);
    }
}
