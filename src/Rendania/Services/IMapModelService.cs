/*
 * Exposes map-level rules for powers and races: whether actors are predefined and races
 * restricted, the players' race, starting charges, charge gained per field for each race, and each
 * race's power strength. The three *For methods return the same answers for any IMapModel passed
 * in; the matching properties take no model.
 */
using Rendania.Model;

namespace Rendania.Services
{
    public interface IMapModelService : IService
    {
        Race PlayersRace { get; }
        
        bool ActorsDefined { get;  }
        
        bool RacesRestricted { get;  }

        bool PowersEnabled { get; }
        
        int PowersStartingCharges { get; }

        float SvarogChargePerField { get; }

        float DevanaChargePerField { get; }

        float NyjaChargePerField { get; }
        
        float VelesChargePerField { get; }
        
        float DefaultChargePerField { get; }

        /// <summary>
        /// These two flags pair with IRacesService.FactionTakenField, which receives the faction of
        /// the taken field.
        /// </summary>
        bool NeutralFieldPowerCharging { get; }

        bool FactionFieldPowerCharging{ get; }
        
        float PossessedPowersChargeDecreaser { get; }
        
        int SvarogPowerMoraleGrowth { get; }
        
        int SvarogPowerMoraleReduction { get; }
        
        int VelesPowerCityGrowth { get; }
        
        int DevanaPowerUnitsGrowth { get; }
        
        int NyjaPowerDamage { get; }
        
        bool ActorsDefinedFor(IMapModel model);

        bool RacesRestrictedFor(IMapModel model);
        
        Race PlayersRaceFor(IMapModel model);

    }    
}
