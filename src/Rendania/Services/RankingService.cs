using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    /// <summary>
    /// Ranked scores: kept remotely through DatabaseService, and the player's own best locally
    /// through PlayerStateService.
    /// </summary>
    public class RankingService : Service, IRankingService
    {
        /// <summary>
        /// Most scores read for one map.
        /// </summary>
        private const int ScoresLimit = 10;

        public void PostScore(RankedScore score, Action onSuccess, Action<Exception> onFailure)
        {
            Services.DatabaseService.Post(score, onSuccess, onFailure);
        }

        /// <summary>
        /// Keeps the score as the personal best for its map when it beats the saved one.
        /// </summary>
        public void RankedMapFinished(RankedScore score)
        {
            var personalBest = Services.PlayerStateService.GetPersonalBestFor(score.Id);
            if (!score.BeterThen(personalBest))
                return;

            var newBest = new RankedScoreState
            {
                mapHash = score.Id,
                score = score.Score,
                difficulty = (Difficulty)score.Difficulty
            };
            Services.PlayerStateService.ReplaceRankedScore(newBest, personalBest);
        }

        /// <summary>
        /// Padded with nulls to the limit: the window shows those rows as empty (dashes).
        /// </summary>
        public void GetScores(string id, Action<List<RankedScore>> onSuccess, Action<Exception> onFailure)
        {
            Services.DatabaseService.Query<RankedScore>(id, ScoresLimit, scores =>
            {
                scores.AddRange(new RankedScore[ScoresLimit - scores.Count]);
                onSuccess(scores);
            }, onFailure);
        }
    }
}
