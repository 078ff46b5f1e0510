/*
 * Supplies unit instances for setup and takes them back when they leave play. Standard units are
 * reused per race: GetUnit takes one from that race's pool or loads a new prefab, and UnloadUnit
 * returns it to the pool of its faction's race. Units made from a custom prefab are tracked
 * separately and destroyed on unload instead of pooled. At game end every child of the units
 * parent is destroyed and both collections are cleared.
 */
using Rendania.Model;
using System;
using System.Collections.Generic;
using Rendania.Services;
using UnityEngine;
using Rendania.AI.Actions;

namespace Rendania.Services
{
    public class UnitsPoolService : Service, IUnitsPoolService
    {
        /// <summary>
        /// Idle units per race; a race's list is created on its first unload.
        /// </summary>
        public Dictionary<Race, List<IUnit>> pool = new Dictionary<Race, List<IUnit>>(new RaceComparer());
        private List<IUnit> customUnits = new List<IUnit>();
        private readonly Transform unitsParent;

        public UnitsPoolService(Transform unitsParent)
        {
            this.unitsParent = unitsParent;
        }

        public override void OnGameEnd()
        {
            // Counting down from the last index keeps each GetChild(i) in range even if destroying
            // removes a child at once.
            for (int i = unitsParent.childCount - 1; i >= 0; i--)
            {
                Destroyer.Destroy(unitsParent.GetChild(i).gameObject);
            }

            pool.Clear();
            customUnits.Clear();
        }

        public void LoadUnit(UnitSetupCommand command, Race race, Unit customPrefab = null)
        {
            // Units set up without a behaviour get the default AI for their side.
            if (command.aiBehaviour == null)
            {
                command.aiBehaviour = GetUnitBehaviour(command.faction);
            }

            GetUnit(race, customPrefab).Setup(command);
        }

        private IUnit GetUnit(Race race, Unit customPrefab)
        {
            if (customPrefab != null)
            {
                return CreateCustom(customPrefab);
            }

            // Reuses the first idle unit of that race and takes it out of the pool.
            if (pool.ContainsKey(race) && pool[race].Count > 0)
            {
                var u = pool[race][0];
                pool[race].Remove(u);
                return u;
            }

            return CreateNewUnit(race);
        }

        private IUnit CreateCustom(Unit customPrefab)
        {
            var unit = UnityEngine.Object.Instantiate(customPrefab, unitsParent);
            customUnits.Add(unit);
            return unit;
        }

        public IUnit CreateNewUnit(Race race)
        {
            return Services.PrefabsService.LoadUnit(unitsParent, race);
        }

        public void UnloadUnit(IUnit unit)
        {
            // The race comes from the unit's faction, so SetRace must have run for that faction
            // even when the unit is custom; a unit returns to the pool of its faction's current
            // race.
            var race = Services.RacesService.GetRace(unit.FactionMember.Faction);
            if (customUnits.Contains(unit))
            {
                customUnits.Remove(unit);
                Destroyer.Destroy(unit.gameObject);
            }
            else
            {
                if (!pool.ContainsKey(race))
                {
                    pool[race] = new List<IUnit>();
                }
                pool[race].Add(unit);
            }
        }

        private AIBehaviour GetUnitBehaviour(Faction faction)
        {
            // Neutral units get the neutral default; every other faction gets the player default.
            return faction != Faction.Neutral ? Settings.AIDefaultPlayer : Settings.AIDefaultNeutral;
        }

    }
}
