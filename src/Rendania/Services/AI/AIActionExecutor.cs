/*
 * Carries out AI decisions through the same paths a player's input uses. Powers go to the races
 * service's power manager, which picks the call by the faction's race, and moves are done as a
 * click on the unit followed by a click on a target field. Each action takes an onComplete
 * callback. The callback is handed to the power call, or attached to the unit's move-complete
 * event, so the caller learns when the action has finished.
 */
using Rendania.AI;
using Rendania.AI.Actions;
using System;
using System.Linq;

namespace Rendania.Services.AI
{
    public class AIActionExecutor : IAIActionExecutor
    {
        private readonly IServices services;

        public AIActionExecutor(IServices services)
        {
            this.services = services;
        }

        public void ExecutePower(Faction faction, AIPowerAnalysis powerAnalysis, Action onComplete)
        {
            UsePowerFor(services.RacesService.GetRace(faction), onComplete, powerAnalysis.optionalTarget);
        }

        private void UsePowerFor(Race race, Action onComplete, IField optionalTarget = null)
        {
            switch (race)
            {
                case Race.Svarog:
                    services.RacesService.PowersManager.UseSvarogPower(onComplete);
                    break;
                case Race.Devana:
                    services.RacesService.PowersManager.UseDevanaPower(onComplete);
                    break;
                case Race.Nyja:
                    // Nyja's power is given the unit standing on the target field rather than the
                    // field itself.
                    services.RacesService.PowersManager.UseNyjaPower(onComplete, services.UnitsService.GetUnitAt(optionalTarget));
                    break;
                case Race.Veles:
                    services.RacesService.PowersManager.UseVelesPower(onComplete, optionalTarget);
                    break;
                default:
                    // Any race without a case here, such as Neutral, throws instead of doing
                    // nothing.
                    throw new NotImplementedException("No power usage for: " + race);
            }
        }

        public void ExecuteMove(Faction faction, AIMoveAnalysis moveAnalysis, Action onComplete)
        {
            // The callback is attached before the clicks, so a move that completes during them
            // still reports back.
            moveAnalysis.unit.OnMoveComplete += onComplete;
            // The unit is clicked before the field, the same pick-then-target order a player uses.
            moveAnalysis.unit.Clickable.Click();
            GetFieldToClick(moveAnalysis).Clickable.Click();
        }

        private IField GetFieldToClick(AIMoveAnalysis moveAnalysis)
        {
            // The path is cut to the unit's Reach, and its last field is the farthest reachable
            // step toward the chosen field. A target out of range therefore makes the unit advance
            // as far as it can. Last() throws on an empty path.
            return services.PathFindingService
                .PartialPathTo(services.MapService.Map, moveAnalysis.unit.Field, moveAnalysis.fieldToChose, moveAnalysis.unit.Reach)
                .Last();
        }
    }
}
