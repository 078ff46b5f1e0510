/*
 * Answers questions about the active map's actors and exposes its power settings. Every property
 * reads Model through MapService on each access, so values follow whatever map request is current
 * rather than a snapshot. The player's race comes from the first actor flagged as player.
 * RacesRestricted reports false in the cases where PlayersRace would throw.
 */
using Rendania.Model;
using UnityEngine;

namespace Rendania.Services
{
    public class MapModelService : Service, IMapModelService
    {
        private Model.IMapModel Model => Services.MapService.Model;
        
        public Race PlayersRace => PlayersRaceFor(Model);
        public bool ActorsDefined => ActorsDefinedFor(Model);
        public bool RacesRestricted => RacesRestrictedFor(Model);


        public bool ActorsDefinedFor(Model.IMapModel model)
        {
            return model.ActorsCount > 0;
        }
        
        /// <summary>
        /// Returns false both when there are no actors and when no actor is flagged as player, so
        /// it never throws.
        /// </summary>
        public bool RacesRestrictedFor(Model.IMapModel model)
        {
            if(!ActorsDefinedFor(model))
                return false;
            
            return FindPlayersRaceFor(model) != Race.None;
        }

        /// <summary>
        /// Throws when the map has no actors or no player actor; RacesRestricted is true in exactly
        /// the cases where this returns a race, so callers can check it first.
        /// </summary>
        public Race PlayersRaceFor(Model.IMapModel model)
        {
            if (!ActorsDefinedFor(model))
                throw new System.Exception($"No actors defined for this map!");

            var race = FindPlayersRaceFor(model);
            if (race == Race.None)
                throw new System.Exception("No player defined for this map!");
            
            return race;
        }
        
        /// <summary>
        /// An actor flagged as player whose race is Race.None is reported the same as having no
        /// player.
        /// </summary>
        private Race FindPlayersRaceFor(Model.IMapModel model)
        {
            foreach (var actor in model.Actors)
                if (actor.isPlayer)
                    return actor.race;
            return Race.None;
        }
        
        public bool PowersEnabled => Model.PowersSettings.PowersEnabled;
        public int PowersStartingCharges => Model.PowersSettings.StartingCharges;
        public float SvarogChargePerField => Model.PowersSettings.SvarogChargePerField;
        public float DevanaChargePerField => Model.PowersSettings.DevanaChargePerField;
        public float NyjaChargePerField => Model.PowersSettings.NyjaChargePerField;
        public float VelesChargePerField => Model.PowersSettings.VelesChargePerField;
        public float DefaultChargePerField => Model.PowersSettings.DefaultChargePerField;
        public bool NeutralFieldPowerCharging => Model.PowersSettings.NeutralFieldCharging;
        public bool FactionFieldPowerCharging => Model.PowersSettings.FactionFieldCharging;
        public float PossessedPowersChargeDecreaser => Model.PowersSettings.PossessedChargeDecreaser;
        public int SvarogPowerMoraleGrowth => Model.PowersSettings.SvarogPowerMoraleGrowth;
        public int SvarogPowerMoraleReduction => Model.PowersSettings.SvarogPowerMoraleReduction;
        public int VelesPowerCityGrowth => Model.PowersSettings.VelesPowerCityGrowth;
        public int DevanaPowerUnitsGrowth => Model.PowersSettings.DevanaPowerUnitsGrowth;
        public int NyjaPowerDamage => Model.PowersSettings.NyjaPowerDamage;
    }
}
