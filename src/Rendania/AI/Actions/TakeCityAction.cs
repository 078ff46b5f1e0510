using System.Collections.Generic;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions
{
    /// <summary>
    /// Heads for the nearest city the unit's faction doesn't own; a capital is worth more. An
    /// occupied city is entered only when the unit will win there.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/AI/Take City")]
    public class TakeCityAction : AIAction
    {
        public float townValue = 25f;
        public float capitalValue = 40f;
        public float valueLostPerDistance = 3f;
        /// <summary>
        /// How many of the nearest cities are tried for a path.
        /// </summary>
        public int candidates = 4;

        public override AIMoveAnalysis IsPossible(IUnit unit, IServices services)
        {
            var faction = unit.FactionMember.Faction;
            var pathFinding = services.PathFindingService;

            var cities = new List<IField>();
            cities.AddRange(services.CitiesService.Capitals);
            cities.AddRange(services.CitiesService.Towns);
            cities.RemoveAll(c => c.FactionMember.Faction == faction);
            cities.Sort((a, b) => pathFinding.Distance(unit.Field, a).CompareTo(pathFinding.Distance(unit.Field, b)));

            IField best = null;
            float bestValue = 0;
            for (int i = 0; i < cities.Count && i < candidates; i++)
            {
                var city = cities[i];
                // An enemy stack out of reach may have moved by the time the unit arrives; only
                // the step taken now has to be safe.
                if (!CanStepTowards(unit, city, services))
                    continue;

                float value = (city.IsCapital() ? capitalValue : townValue)
                              - pathFinding.Distance(unit.Field, city) * valueLostPerDistance;
                if (best == null || value > bestValue)
                {
                    best = city;
                    bestValue = value;
                }
            }

            return best != null ? Possible(unit, best, bestValue) : NotPossible(unit);
        }
    }
}
