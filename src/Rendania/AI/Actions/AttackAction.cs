/*
 * Goes through every enemy stack, drops those beyond reach or that the unit would lose to, scores
 * the rest, and keeps the highest-scoring one that the shared step check accepts as the unit's
 * possible move.
 */
using Rendania.Services;
using Rendania.Services.AI;
using UnityEngine;

namespace Rendania.AI.Actions
{
    /// <summary>
    /// Attacks the most valuable enemy stack within reach that the unit will beat.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/AI/Attack")]
    public class AttackAction : AIAction
    {
        public float baseValue = 30f;
        public float valuePerEnemy = 0.5f;
        public float townBonus = 10f;
        public float capitalBonus = 20f;

        public override AIMoveAnalysis IsPossible(IUnit unit, IServices services)
        {
            IField best = null;
            float bestValue = 0;

            foreach (var enemy in services.UnitsService.GetAllEnemyUnitsFor(unit.FactionMember.Faction))
            {
                var field = enemy.Field;
                // A path costs at least the hex distance, so farther stacks are out of reach.
                if (services.PathFindingService.Distance(unit.Field, field) > unit.Reach)
                    continue;

                if (!services.MapService.InRange(unit, field) || !services.UnitsService.WillWin(unit, field))
                    continue;

                // Example: a town holding 10 troops scores 30 + 10 × 0.5 + 10 = 45. A capital
                // would score 55 instead, since only one of the two bonuses is added.
                float value = baseValue + enemy.Count * valuePerEnemy
                              + (field.IsCapital() ? capitalBonus : field.IsTown() ? townBonus : 0);
                // On a tie the earlier stack is kept, and the costlier path check runs only for a
                // stack that would beat the current best.
                if (best != null && value <= bestValue)
                    continue;

                if (!CanStepTowards(unit, field, services))
                    continue;

                best = field;
                bestValue = value;
            }

            return best != null ? Possible(unit, best, bestValue) : NotPossible(unit);
        }
    }
}
