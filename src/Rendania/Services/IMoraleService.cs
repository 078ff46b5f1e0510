/*
 * Applies morale changes for an attack, a won attack and town or capital captures, each given the
 * acting unit and the attacked faction. It also grants morale to one faction or reduces it for all
 * but one, and exposes a MoraleChanged hook.
 */
using System;

namespace Rendania.Services
{
    public interface IMoraleService : IService
    {
        Action MoraleChanged { get; set; }
        
        void UnitAttacked(IUnit unit, Faction attackedFaction);
        
        void UnitWonAttack(IUnit unit, Faction attackedFaction);
        
        void TownCaptured(IUnit unit, Faction attackedFaction);
        
        void CapitalCaptured(IUnit unit, Faction attackedFaction);

        void GrantExtraMorale(Faction faction, int count);

        void ReduceEnemiesMorale(Faction except, int count);
    }
}
