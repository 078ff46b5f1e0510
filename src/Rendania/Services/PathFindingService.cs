using System.Collections.Generic;

namespace Rendania.Services
{
    /// <summary>
    /// Cheapest paths over the hex map. A path leaves out the start field and ends at the target.
    /// Passing through a field costs its MovementCost and needs it accessible and free of units;
    /// the last step onto the target costs 1, so a unit with reach 2 can cross one plain field
    /// but no water (the same rule MapService.HighlightReach shows).
    /// </summary>
    public class PathFindingService : Service, IPathFindingService
    {
        // The map generator owns the hex distance formula.
        private readonly RandomMapGenerator hexGeometry = new RandomMapGenerator();

        /// <summary>
        /// Null when the target cannot be reached.
        /// </summary>
        public List<IField> PathTo(FieldsMap<IField> fieldsMap, IField from, IField to)
        {
            // Staying in place is a path of the target alone.
            if (from == to)
                return new List<IField> { to };

            if (!to.Accessible)
                return null;

            var cost = new Dictionary<IField, int> { { from, 0 } };
            var previous = new Dictionary<IField, IField>();
            var open = new List<IField> { from };
            IField lastBeforeTarget = null;
            int bestCost = int.MaxValue;

            while (open.Count > 0)
            {
                var current = TakeCheapest(open, cost);
                // Every field still open costs at least this much, so no better path remains.
                if (cost[current] + 1 >= bestCost)
                    break;

                foreach (var next in current.nearbyFields)
                {
                    if (next == to)
                    {
                        bestCost = cost[current] + 1;
                        lastBeforeTarget = current;
                        continue;
                    }

                    if (next == from || !CanPassThrough(next))
                        continue;

                    int nextCost = cost[current] + next.MovementCost;
                    if (cost.TryGetValue(next, out var known) && known <= nextCost)
                        continue;

                    cost[next] = nextCost;
                    previous[next] = current;
                    if (!open.Contains(next))
                        open.Add(next);
                }
            }

            if (lastBeforeTarget == null)
                return null;

            var path = new List<IField> { to };
            for (var field = lastBeforeTarget; field != from; field = previous[field])
                path.Insert(0, field);
            return path;
        }

        /// <summary>
        /// The start of the path that a unit with this reach can walk in one move. Null when the
        /// target cannot be reached at all.
        /// </summary>
        public List<IField> PartialPathTo(FieldsMap<IField> fieldsMap, IField from, IField to, int reach)
        {
            var path = PathTo(fieldsMap, from, to);
            if (path == null)
                return null;

            var partial = new List<IField>();
            int passed = 0;
            foreach (var field in path)
            {
                if (passed + 1 > reach)
                    break;

                partial.Add(field);
                passed += field.MovementCost;
            }
            return partial;
        }

        public bool InRange(FieldsMap<IField> map, IField from, IField to, int reach)
        {
            var path = PathTo(map, from, to);
            return path != null && Cost(path) <= reach;
        }

        public int Distance(IField from, IField to)
        {
            return hexGeometry.Distance(from, to);
        }

        /// <summary>
        /// The fields passed through plus one for the last step.
        /// </summary>
        private static int Cost(List<IField> path)
        {
            int cost = 1;
            for (int i = 0; i < path.Count - 1; i++)
                cost += path[i].MovementCost;
            return cost;
        }

        private bool CanPassThrough(IField field)
        {
            return field.Accessible && Services.UnitsService.FieldIsEmpty(field);
        }

        private static IField TakeCheapest(List<IField> open, Dictionary<IField, int> cost)
        {
            int best = 0;
            for (int i = 1; i < open.Count; i++)
                if (cost[open[i]] < cost[open[best]])
                    best = i;

            var field = open[best];
            open.RemoveAt(best);
            return field;
        }
    }
}
