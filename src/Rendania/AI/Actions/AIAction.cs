using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions
{
    /// <summary>
    /// One thing a unit may do. IsPossible never returns null: it values the move from the board,
    /// or says the action is not possible.
    /// </summary>
    public abstract class AIAction : ScriptableObject
    {
        public abstract AIMoveAnalysis IsPossible(IUnit unit, IServices services);

        protected AIMoveAnalysis NotPossible(IUnit unit) => new AIMoveAnalysis(unit, GetType().Name);

        protected AIMoveAnalysis Possible(IUnit unit, IField target, float value) =>
            new AIMoveAnalysis(true, value, GetType().Name, unit, target);

        /// <summary>
        /// Whether the field the executor will click for this target (the end of the path cut to
        /// the unit's reach) makes a move the selector accepts, and not into an enemy the unit
        /// loses to. A refused click would leave the move unfinished and the turn stuck.
        /// </summary>
        protected static bool CanStepTowards(IUnit unit, IField target, IServices services)
        {
            if (target == null || target == unit.Field || !target.Accessible)
                return false;

            var map = services.MapService.Map;
            var pathFinding = services.PathFindingService;
            var path = pathFinding.PartialPathTo(map, unit.Field, target, unit.Reach);
            if (path == null || path.Count == 0)
                return false;

            var step = path[path.Count - 1];
            if (!pathFinding.InRange(map, unit.Field, step, unit.Reach))
                return false;

            if (!services.UnitsService.CanMoveTo(unit, step))
                return false;

            return services.UnitsService.GetFieldStatus(step, unit.FactionMember.Faction) != FieldStatus.Enemy
                   || services.UnitsService.WillWin(unit, step);
        }
    }
}
