using System;
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions
{
    /// <summary>
    /// Walks a patrolling unit on to the patrol point after the last one it stood on, round and
    /// round.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/AI/Patrol")]
    public class PatrolAction : AIAction
    {
        public float value = 8f;

        public override AIMoveAnalysis IsPossible(IUnit unit, IServices services)
        {
            if (!unit.Patrolling)
                return NotPossible(unit);

            var points = unit.PatrolPoints;
            int next = (Array.IndexOf(points, unit.LastPatrolPoint) + 1) % points.Length;
            var target = services.MapService.GetField(points[next]);

            // Standing on the next point already (e.g. at the start), go for the one after it.
            if (target == unit.Field)
                target = services.MapService.GetField(points[(next + 1) % points.Length]);

            return CanStepTowards(unit, target, services) ? Possible(unit, target, value) : NotPossible(unit);
        }
    }
}
