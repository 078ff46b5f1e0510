/*
 * Answers per-faction queries over the field-to-unit dictionary and unit list owned by
 * UnitsService. Most methods filter the dictionary's values by faction into a new list, so callers
 * may change units while iterating the result. UnusedUnits is the only query that counts from the
 * list instead.
 */
using System.Collections.Generic;
using System.Linq;
using Rendania.Services;

namespace UnitsServices
{
    public class UnitsAggregator
    {
        private readonly Dictionary<IField, IUnit> units;
        private readonly List<IUnit> unitsList;
        private readonly IPathFindingService pathFindingService;

        public UnitsAggregator(Dictionary<IField, IUnit> units, List<IUnit> unitsList, IPathFindingService pathFindingService)
        {
            this.units = units;
            this.unitsList = unitsList;
            this.pathFindingService = pathFindingService;
        }

        public void EnableUnits(Faction faction)
        {
            // ToList takes a snapshot, so Enable and Disable act on the units present at the call.
            UnitsInFaction(faction).ForEach(u => u.Enable());
        }

        public void DisableUnits(Faction faction)
        {
            UnitsInFaction(faction).ForEach(u =>
            {
                u.Disable();
                u.Clickable.UnHighlight();
            });
        }

        public int UnusedUnits(Faction faction)
        {
            int unused = 0;
            for (int i = 0; i < unitsList.Count; i++)
            {
                if (unitsList[i].FactionMember.Faction == faction && !unitsList[i].Used)
                {
                    unused++;
                }
            }
            return unused;
        }

        private List<IUnit> UnitsInFaction(Faction faction)
        {
            return units.Values.Where(u => u.FactionMember.Faction == faction).ToList();
        }

        public void RemoveAllUnits(Faction faction)
        {
            // Copied first, so changes that Remove makes to the dictionary do not break the
            // enumeration.
            List<IUnit> toDestroy = new List<IUnit>(units.Values.Where(u => u.FactionMember.Faction == faction));

            foreach (var unit in toDestroy)
            {
                if (unit.FactionMember.Faction == faction)
                {
                    unit.Remove();
                }
            }
        }

        public List<IUnit> GetAllUnits(Faction faction)
        {
            return new List<IUnit>(units.Values.Where(u => u.FactionMember.Faction == faction));
        }

        public List<IUnit> GetAllUnusedUnits(Faction faction)
        {
            return new List<IUnit>(UnitsInFaction(faction).Where(u => !u.Used));
        }

        public List<IUnit> GetAllEnemyUnitsFor(Faction faction)
        {
            // Every unit not of the given faction, neutral ones included.
            return new List<IUnit>(units.Values.Where(u => u.FactionMember.Faction != faction));
        }

        public List<IUnit> GetAllUnitsInRange(Faction faction, IField field, int distance)
        {
            // A unit exactly distance fields away is included.
            return new List<IUnit>(UnitsInFaction(faction).Where(u => pathFindingService.Distance(field, u.Field) <= distance));
        }

        public void GetAllUnits(Faction faction, List<IUnit> toFill)
        {
            // Cleared first, so earlier contents are discarded.
            toFill.Clear();
            foreach (var u in units.Values)
            {
                if (u.FactionMember.Faction == faction)
                {
                    toFill.Add(u);
                }
            }
        }

    }
}
