/*
 * Decides whether the AI faction uses its race power and, if so, how. It returns null for a
 * neutral race, when the map has powers disabled, or when the faction has no charges left.
 * Otherwise it asks the settings object to build the analysis and then sets where on the map the
 * power is shown.
 */
using Rendania.AI.Actions;
using Rendania.Controller;
using Rendania.Model;
using Rendania.Services;
using UnityEngine;

namespace Rendania.Services.AI
{
    public class AIPowerAnalyzer : IAIPowerAnalyzer
    {
        private IServices services;

        public AIPowerAnalyzer(IServices services)
        {
            this.services = services;
        }

        public AIPowerAnalysis GetPowerAnalysis(Faction faction)
        {
            var race = services.RacesService.GetRace(faction);

            if (race == Race.Neutral || !services.MapModelService.PowersEnabled || services.RacesService.GetPowerCharges(faction) < 1)
            {
                return null;
            }

            return MakePowerAnalysis(faction, race);
        }

        private AIPowerAnalysis MakePowerAnalysis(Faction faction, Race race)
        {
            var powerAnalysis = MainController.Instance.Settings.GetAIPlayerPowerAnalysis(services, faction);
            // The settings may decline to use a power, and then null is returned unchanged.
            if (powerAnalysis != null)
            {
                powerAnalysis.placeToShow = GetPositionToShowFor(powerAnalysis, faction, race);
            }

            return powerAnalysis;
        }

        private Vector3 GetPositionToShowFor(AIPowerAnalysis powerAnalysis, Faction faction, Race race)
        {
            switch (race)
            {
                // Nyja and Veles powers act on a target field, so they are shown there, and
                // optionalTarget must be set for them. The other races' powers are shown at the
                // faction's origin capital.
                case Race.Nyja:
                case Race.Veles:
                    return powerAnalysis.optionalTarget.Postion;
                default:
                    return services.FactionService.GetOriginFor(faction).Postion;
            }
        }
    }
}
