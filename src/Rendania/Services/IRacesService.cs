/*
 * Maps factions to races and tracks each faction's power charges and charge progress, with a
 * settable per-faction OnChargesChanged hook. FactionTakenField takes both the acting faction and
 * the field's faction.
 */
using System;

namespace Rendania.Services
{
    public interface IRacesService : IService
    {
        Action<Faction> OnChargesChanged { get; set; }

        IRacesPowersManager PowersManager { get;  }
        
        Race GetRace(Faction faction);

        void SetRace(Faction faction, Race race);

        int GetPowerCharges(Faction faction);
        
        void RemovePowerCharge(Faction faction);

        void AddPowerChage(Faction faction);

        float GetPowerChargeProgress(Faction faction);

        void FactionTakenField(Faction faction, Faction fieldFaction);
    }
}
