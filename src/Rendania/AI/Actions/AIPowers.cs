using Rendania.Services;
using UnityEngine;

namespace Rendania.AI.Actions
{
    /// <summary>
    /// Values a faction's race power from the board, on the same scale as unit moves: the power is
    /// used when it beats the best move. Null when the race has no power or nothing to use it on.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/AI/Powers")]
    public class AIPowers : ScriptableObject
    {
        public float svarogValuePerUnit = 6f;
        public float devanaValuePerUnit = 2f;
        public float nyjaValuePerKill = 3f;
        public float velesValue = 30f;

        public AIPowerAnalysis GetPowerAnalysisFor(IServices services, Faction faction)
        {
            switch (services.RacesService.GetRace(faction))
            {
                case Race.Svarog:
                    return Svarog(services, faction);
                case Race.Devana:
                    return Devana(services, faction);
                case Race.Nyja:
                    return Nyja(services, faction);
                case Race.Veles:
                    return Veles(services, faction);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Morale for every own unit.
        /// </summary>
        private AIPowerAnalysis Svarog(IServices services, Faction faction)
        {
            int units = services.UnitsService.GetAllUnits(faction).Count;
            return units == 0 ? null : new AIPowerAnalysis { value = units * svarogValuePerUnit };
        }

        /// <summary>
        /// New units in every own city.
        /// </summary>
        private AIPowerAnalysis Devana(IServices services, Faction faction)
        {
            int cities = services.CitiesService.Cities.FindAll(c => c.Faction == faction).Count;
            int units = cities * services.MapModelService.DevanaPowerUnitsGrowth;
            return units == 0 ? null : new AIPowerAnalysis { value = units * devanaValuePerUnit };
        }

        /// <summary>
        /// Damage to the enemy stack that loses the most troops to it.
        /// </summary>
        private AIPowerAnalysis Nyja(IServices services, Faction faction)
        {
            int damage = services.MapModelService.NyjaPowerDamage;
            IUnit target = null;
            int bestKills = 0;
            foreach (var enemy in services.UnitsService.GetAllEnemyUnitsFor(faction))
            {
                int kills = Mathf.Min(enemy.Count, damage);
                if (kills > bestKills)
                {
                    target = enemy;
                    bestKills = kills;
                }
            }

            return target == null ? null : new AIPowerAnalysis { value = bestKills * nyjaValuePerKill, optionalTarget = target.Field };
        }

        /// <summary>
        /// Faster growth for the own town that grows slowest.
        /// </summary>
        private AIPowerAnalysis Veles(IServices services, Faction faction)
        {
            IField target = null;
            int lowest = int.MaxValue;
            foreach (var town in services.CitiesService.Towns)
            {
                if (town.FactionMember.Faction != faction)
                    continue;

                int increase = town.GameObject.GetComponent<ICity>().MaxIncrease;
                if (increase < lowest)
                {
                    target = town;
                    lowest = increase;
                }
            }

            return target == null ? null : new AIPowerAnalysis { value = velesValue, optionalTarget = target };
        }
    }
}
