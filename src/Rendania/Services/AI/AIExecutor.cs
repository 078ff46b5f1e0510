/*
 * Runs a computer faction's turn as a chain of asynchronous steps. Each step collects data, gets a
 * power analysis and a unit move analysis, and moves the camera to the chosen target. The action
 * runs in the camera callback. When an action completes, the next step is scheduled after the
 * configured delay. Steps continue while execution is released, the turn belongs to the faction
 * and moves remain. Locking bumps a chain counter so callbacks made earlier do nothing, and a
 * per-turn loop limit stops endless chains.
 */
using System;

namespace Rendania.Services.AI
{
    public class AIExecutor : IAIExecutor
    {
        bool executing;
        /// <summary>
        /// Counts the locks, so a callback of a chain started before a lock does not go on after a
        /// release.
        /// </summary>
        int chain;
        /// <summary>
        /// Allows 20 continuations per turn: currentLoops reaches 20 after the twentieth, and the
        /// twenty-first throws.
        /// </summary>
        int maxLoops = 20;
        int currentLoops = 0;

        readonly IServices services;
        readonly IAIDataColector dataColector;
        readonly IAIPowerAnalyzer powerAnalyzer;
        readonly IAIMoveAnalyzer moveAnalyzer;
        readonly IAIActionExecutor actionExecutor;

        public AIExecutor(IServices services, IAIDataColector dataColector, IAIPowerAnalyzer powerAnalyzer, IAIMoveAnalyzer moveAnalyzer, IAIActionExecutor actionExecutor)
        {
            this.services = services;
            this.dataColector = dataColector;
            this.powerAnalyzer = powerAnalyzer;
            this.moveAnalyzer = moveAnalyzer;
            this.actionExecutor = actionExecutor;
        }

        public void LockExecution()
        {
            // Clearing executing blocks new steps; bumping chain makes callbacks that were already
            // created do nothing.
            executing = false;
            chain++;
        }

        public void ReleaseExecution()
        {
            // Release leaves chain unchanged, so callbacks made before the last lock stay ignored.
            executing = true;
        }

        public void ExecuteTurn(Faction faction)
        {
            // Resets the loop budget; the first step of a turn does not count against it.
            currentLoops = 0;

            ExecuteMoves(faction);
        }

        private void ExecuteMoves(Faction faction)
        {
            if (executing && services.TurnService.IsMyTurn(faction) && services.TurnService.MovesLeft() > 0)
                MakeMove(faction);
        }

        private void MakeMove(Faction faction)
        {
            AIMoveData moveData = dataColector.CollectData(faction);
            Rendania.AI.Actions.AIPowerAnalysis powerAnalysis = powerAnalyzer.GetPowerAnalysis(faction);
            AIMoveAnalysis moveAnalysis = moveAnalyzer.AnalyzeMove(moveData.units);
                       
            // With neither a power nor a move available, this faction's turn is finished.
            if (powerAnalysis == null && moveAnalysis == null)
            {
                Log.Error("AI is stuck! Waiting for next turn " + services.TurnService.Current);
                services.TurnService.FinishTurn();
                return;
            }

            // A power is chosen only when its value is strictly higher than the move's, so on a
            // tie (5 against 5) the unit move runs.
            if (powerAnalysis != null && (moveAnalysis == null || powerAnalysis.value > moveAnalysis.value))
            {
                services.GamePlayService.MoveCameraToPlaneVector(powerAnalysis.placeToShow, ExecutePower(faction, powerAnalysis));
            }
            else
            {
                services.GamePlayService.MoveCameraToPlaneVector(moveAnalysis.unit.Field.Postion, ExecuteMove(faction, moveAnalysis));
            }
        }

        private Action ExecuteMove(Faction faction, AIMoveAnalysis move)
        {
            // Records the chain value when the camera move starts; a lock during the camera move
            // turns the callback into a no-op.
            int started = chain;
            return () =>
            {
                if (executing && started == chain)
                    actionExecutor.ExecuteMove(faction, move, Continue(faction));
            };
        }

        private Action ExecutePower(Faction faction, Rendania.AI.Actions.AIPowerAnalysis power)
        {
            int started = chain;
            return () =>
            {
                if (executing && started == chain)
                    actionExecutor.ExecutePower(faction, power, Continue(faction));
            };
        }

        private Action Continue(Faction faction)
        {
            // Checked after the delay, so a lock during the wait drops the step; ExecuteMoves then
            // rechecks executing, the turn and the moves left.
            int started = chain;
            return () =>
            {
                services.AsynchService.ExecuteAfter(
                    () =>
                    {
                        if (started != chain)
                            return;
                        if (currentLoops < maxLoops)
                        {
                            currentLoops++;
                            ExecuteMoves(faction);
                        }
                        else
                        {
                            throw new StackOverflowException(faction + " got recursive stuck in execution!");
                        }
                    }
                , services.Controller.Settings.BetweenAIMovesDelay);
            };
        }
    }
}
