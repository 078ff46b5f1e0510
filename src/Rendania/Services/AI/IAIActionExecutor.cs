/*
 * Declares how an AI carries out a chosen power or move for a faction, reporting completion
 * through a callback.
 */
using System;
using Rendania.AI.Actions;
using Rendania.Services;

namespace Rendania.Services.AI {
    public interface IAIActionExecutor
    {
        void ExecutePower(Faction faction, AIPowerAnalysis powerOpportunity, Action onComplete);
        void ExecuteMove(Faction faction, AIMoveAnalysis moveAnalysis, Action onComplete);
    }
}
