/*
 * AI service contract: run a faction's turn, stop or resume execution, and rate one unit's most
 * valuable action.
 */
using Rendania.Services;

namespace Rendania.Services.AI {
    public interface IAIService : IService
    {
        void ExecuteTurn(Faction faction);

        void StopExecution();
        void ResumeExecution();

        AIMoveAnalysis GetMostValuableAction(IUnit unit);
    }
}
