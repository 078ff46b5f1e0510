/*
 * Holds capitals, towns and their ICity objects, spawns units for a faction and handles city
 * captures. OnCityTaken receives the same three values that CityTaken takes: the field, the
 * attacking faction and whether the city was captured.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    public interface ICitiesService : IService
    {
        Action<IField, Faction, bool> OnCityTaken { get; set; }

        List<IField> Capitals { get; }

        List<IField> Towns { get; }

        List<ICity> Cities { get; }

        void SpawnUnitsFor(Faction currentFaction);
        
        void CityTaken(IField field, Faction attackerFaction, bool captured);

        int GetSpawnAmount(ICity city);
        
        string GetNameForTown();

        string GetNameForCapital();

        
        void ChangeSpawn(CitySpawnChange spawnChange);
    }
}
