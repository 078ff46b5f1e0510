/*
 * Declares running a faction's AI turn and a method to lock execution.
 */
namespace Rendania.Services.AI {
    public interface IAIExecutor {
        void ExecuteTurn(Faction faction);
        void LockExecution();
    }
}
