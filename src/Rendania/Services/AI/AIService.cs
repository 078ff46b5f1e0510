/*
 * Wraps one AIExecutor built with the shared services and its analyzers. It releases execution
 * when the map is ready, locks it on stop, and resumes with the current faction if that faction is
 * computer-controlled.
 */
using Rendania.Services.AI;

namespace Rendania.Services.AI
{
    public class AIService : Service, IAIService
    {
        readonly AIExecutor executor;

        public AIService()
        {
            executor =
                new AIExecutor(
                    Services,
                    new AIDataColector(Services),
                    new AIPowerAnalyzer(Services),
                    new AIMoveAnalyzer(Services),
                    new AIActionExecutor(Services)
                );
        }

        public override void OnMapReady()
        {
            executor.ReleaseExecution();
        }

        public void ExecuteTurn(Faction faction)
        {
            executor.ExecuteTurn(faction);
        }

        public void StopExecution()
        {
            executor.LockExecution();
        }

        public void ResumeExecution()
        {
            executor.ReleaseExecution();
            // Resumes with the faction whose turn is current, if that is a computer faction.
            if (Services.FactionService.AIControlled(Services.TurnService.Current))
                executor.ExecuteTurn(Services.TurnService.Current);
        }

        public AIMoveAnalysis GetMostValuableAction(IUnit unit)
        {
            // Returns the first action, in the behaviour's list order, whose check reports it
            // possible, not the one with the highest value; returns null if none is possible.
            for (int i = 0; i < unit.Behaviour.Actions.Count; i++)
            {
                var analysis = unit.Behaviour.Actions[i].IsPossible(unit, Services);
                if (analysis.isPossible) return analysis;
            }
            return null;
        }
    }
}
