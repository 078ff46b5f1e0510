/*
 * Applies morale changes to units in response to combat, captures, idleness and race powers. From
 * game start it listens for each new turn and applies UnusedUnitMoraleImpact to the new current
 * faction's units that have sat idle too long. Event-driven changes go through ImpactMorale, which
 * touches two factions, the units near the attacking unit on both sides and the attacker itself,
 * then raises MoraleChanged once. GrantExtraMorale and ReduceEnemiesMorale change units directly
 * and do not raise MoraleChanged.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    public class MoraleService : Service, IMoraleService
    {
        public Action MoraleChanged { get; set; }
        
        
        public override void OnGameStart()
        {
            Services.TurnService.OnNextTurn += OnNewTurn;
        }

        public override void OnGameEnd()
        {
            Services.TurnService.OnNextTurn -= OnNewTurn;
        }

        private void OnNewTurn()
        {
            ImpactUnusedUnits(Services.TurnService.Current);
        }

        private void ImpactUnusedUnits(Faction faction)
        {
            var units = Services.UnitsService.GetAllUnits(faction)
                .FindAll(IsUnused);

            ImpactUnits(units, Settings.UnusedUnitMoraleImpact);
            MoraleChanged?.Invoke();
        }

        private bool IsUnused(IUnit unit)
        {
            // A unit counts as unused once more than TurnsToImpactUnusedUnitsMorale turns have
            // passed since its last use. With LastUsedTurn 4 and a setting of 3, it is unused from
            // turn count 8, not 7. Units standing on a city are exempt.
            return unit.LastUsedTurn + Settings.TurnsToImpactUnusedUnitsMorale < Services.TurnService.TurnCount && !unit.Field.IsCity();
        }
        
        public void UnitAttacked(IUnit unit, Faction attackedFaction)
        {
            ImpactMorale(unit, attackedFaction, Settings.MoraleImpactAttacked);
        }

        public void UnitWonAttack(IUnit unit, Faction attackedFaction)
        {
            ImpactMorale(unit, attackedFaction, Settings.MoraleImpactAttackWon);
        }

        public void TownCaptured(IUnit unit, Faction attackedFaction)
        {
            ImpactMorale(unit, attackedFaction, Settings.MoraleImpactTownCaptured);
        }

        public void CapitalCaptured(IUnit unit, Faction attackedFaction)
        {
            ImpactMorale(unit, attackedFaction, Settings.MoraleImpactCapitalCaptured);
        }

        private void ImpactMorale(IUnit unit, Faction attackedFaction, MoraleImpact impact)
        {
            ImpactFaction(attackedFaction, impact.AttackerFactionImpact);
            ImpactFaction(unit.FactionMember.Faction, impact.AttackerFactionImpact);
            // Both nearby groups are measured around the attacker's field. The attacker is left
            // out here and gets AttackerUnitImpact on its own below, on top of the faction-wide
            // change.
            ImpactNearbyUnits(unit.FactionMember.Faction, unit.Field, impact.NearbyAttackerUnitsImpact, impact.NearbyImpactDistance, unit);
            ImpactNearbyUnits(attackedFaction, unit.Field, impact.NearbyDefenderUnitsImpact, impact.NearbyImpactDistance);
            ImpactUnit(unit, impact.AttackerUnitImpact);
            MoraleChanged?.Invoke();
        }
        
        private void ImpactFaction(Faction faction, int impact)
        {
            ImpactUnits(GetUnits(faction), impact);
        }

        private void ImpactNearbyUnits(Faction faction, IField field, int impact, int distance, IUnit exclude = null)
        {
            var units = Services.UnitsService.GetAllUnitsInRange(faction, field, distance);

            if (exclude != null)
                units.Remove(exclude);
        
            ImpactUnits(units, impact);
        }

        private void ImpactUnits(List<IUnit> units, int impact)
        {
            foreach (var unit in units)
                ImpactUnit(unit, impact);
        }
        
        private void ImpactUnit(IUnit unit, int impact)
        {
            unit.ChangeMorale(impact);
        }

        public void GrantExtraMorale(Faction faction, int count)
        {
            foreach (var unit in GetUnits(faction))
            {
                // Uses AddMoraleWithoutLimit rather than ChangeMorale, and is the only method in
                // this service that does.
                unit.AddMoraleWithoutLimit(count);
            }
        }
        
        private List<IUnit> GetUnits(Faction faction)
        {
            return Services.UnitsService.GetAllUnits(faction);
        }

        public void ReduceEnemiesMorale(Faction except, int count)
        {
            // The count goes unchanged to ChangeMorale for every unit that GetAllEnemyUnitsFor
            // returns for the given faction.
            var units = Services.UnitsService.GetAllEnemyUnitsFor(except);
            for (int i = 0; i < units.Count; i++)
                ImpactUnit(units[i], count);
        }
    }
}
