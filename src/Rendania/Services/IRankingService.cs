/*
 * Posts and fetches ranked scores through success and failure callbacks; RankedMapFinished takes a
 * score without callbacks.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    public interface IRankingService : IService
    {
        void PostScore(RankedScore score, Action onSuccess, Action<Exception> onFailure);

        void RankedMapFinished(RankedScore score);

        void GetScores(string id, Action<List<RankedScore>> onSuccess, Action<Exception> onFailure);
    }    
}
