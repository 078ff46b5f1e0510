using System.Collections.Generic;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions
{
    /// <summary>
    /// Moves to the nearest empty field the unit's faction doesn't own; a field whose free
    /// neighbours come along with it is worth more.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/AI/Spread")]
    public class SpreadAction : AIAction
    {
        public float baseValue = 5f;
        public float valuePerField = 1f;
        public float valueLostPerDistance = 1f;
        /// <summary>
        /// How many of the nearest fields are tried for a path.
        /// </summary>
        public int candidates = 6;

        public override AIMoveAnalysis IsPossible(IUnit unit, IServices services)
        {
            var faction = unit.FactionMember.Faction;
            var pathFinding = services.PathFindingService;

            var fields = services.MapService.Map.fields.FindAll(f =>
                f.Accessible && f.FactionMember.Faction != faction && services.UnitsService.FieldIsEmpty(f));
            fields.Sort((a, b) => pathFinding.Distance(unit.Field, a).CompareTo(pathFinding.Distance(unit.Field, b)));

            IField best = null;
            float bestValue = 0;
            for (int i = 0; i < fields.Count && i < candidates; i++)
            {
                var field = fields[i];
                if (!CanStepTowards(unit, field, services))
                    continue;

                float value = baseValue + FieldsGained(field, faction, services) * valuePerField
                              - pathFinding.Distance(unit.Field, field) * valueLostPerDistance;
                if (best == null || value > bestValue)
                {
                    best = field;
                    bestValue = value;
                }
            }

            return best != null ? Possible(unit, best, bestValue) : NotPossible(unit);
        }

        /// <summary>
        /// Taking a field also takes its empty non-city neighbours (MapService.TransferField).
        /// </summary>
        private static int FieldsGained(IField field, Faction faction, IServices services)
        {
            int gained = 1;
            foreach (var nearby in field.nearbyFields)
            {
                if (!nearby.IsCity() && nearby.FactionMember.Faction != faction && services.UnitsService.FieldIsEmpty(nearby))
                    gained++;
            }

            return gained;
        }
    }
}
