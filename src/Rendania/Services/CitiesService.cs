/*
 * Tracks the map's capitals and towns, spawns units in them, and handles their capture. When the
 * map is ready it scans all fields into Capitals, Towns and the city components, and indexes the
 * map model's per-position spawn changes. At game start the cities of each active non-neutral
 * faction spawn. A spawn amount is a random base, scaled for AI factions by difficulty, then
 * adjusted by the spawn change for that position. Capturing a faction's origin capital eliminates
 * that faction, and city names are drawn so none repeats within a game.
 */
using Rendania.Controller;
using Rendania.Model;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services
{
    public class CitiesService : Service, ICitiesService
    {
        private List<string> usedNames;
        /// <summary>
        /// Keyed by grid position. OnGameEnd does not clear it, but it is rebuilt from scratch on
        /// every OnMapReady.
        /// </summary>
        private Dictionary<Vector2Int, CitySpawnChange> citySpawns;

        public CitiesService()
        {
            Capitals = new List<IField>();
            Towns = new List<IField>();
            Cities = new List<ICity>();
            usedNames = new List<string>();
        }

        public Action<IField, Faction, bool> OnCityTaken { get; set; }

        public List<IField> Capitals { get; private set; }
        public List<IField> Towns { get; private set; }
        public List<ICity> Cities { get; private set; }

        public override void OnMapReady()
        {
            SetUpCities();
            SetUpSpawnChanges();
        }

        private void SetUpCities()
        {
            foreach (var field in Services.MapService.Map.fields)
            {
                if (field.IsCapital())
                {
                    Capitals.Add(field);
                    // Each city entry is the Capital or Town component on the field's game object.
                    Cities.Add(field.GameObject.GetComponent<Capital>());
                }
                if (field.IsTown())
                {
                    Towns.Add(field);
                    Cities.Add(field.GameObject.GetComponent<Town>());
                }
            }
        }

        private void SetUpSpawnChanges()
        {
            citySpawns = new Dictionary<Vector2Int, CitySpawnChange>();
            foreach (var city in Services.MapService.Model.CitiesSettings)
            {
                // Dictionary.Add throws if two settings share a position.
                citySpawns.Add(city.field, city);
            }
        }

        public override void OnGameStart()
        {
            foreach (var faction in Services.FactionService.ActiveFactions)
            {
                if (faction != Faction.Neutral)
                {
                    SpawnUnitsFor(faction);
                }
            }
        }

        public override void OnGameEnd()
        {
            Capitals.Clear();
            Towns.Clear();
            Cities.Clear();
            usedNames.Clear();
            // Drops every listener subscribed during this game.
            OnCityTaken = null;
        }

        public void SpawnUnitsFor(Faction currentFaction)
        {
            if (currentFaction == Faction.Neutral)
            {
                SpawnUnitsForNeutralFaction();
                return;
            }

            foreach (var city in Cities)
            {
                if (currentFaction == city.Faction)
                {
                    city.Spawn();
                }
            }
        }

        private void SpawnUnitsForNeutralFaction()
        {
            foreach (var city in Cities)
            {
                // A neutral city spawns only when a unit already stands on its field. The neutral
                // faction service then spawns its own units.
                if (city.Faction == Faction.Neutral && Services.UnitsService.GetUnitAt(city.Field) != null)
                {
                    city.Spawn();
                }
            }
            Services.NeutralFactionService.SpawnUnits();
        }

        public void CityTaken(IField field, Faction attackerFaction, bool captured)
        {
            // Listeners are told of every take, captured or not. Only a capture goes on to the
            // capital check.
            OnCityTaken.Call(field, attackerFaction, captured);

            if (!captured)
                return;

            if (field.IsCapital())
            {
                CapitalTaken(field, attackerFaction);
            }
        }

        public void CapitalTaken(IField field, Faction attackerFaction)
        {
            // The neutral check comes first, so IsOrigin is never asked about Neutral, which has
            // no origin entry. A capital that is not its owner's origin is taken without
            // eliminating anyone.
            if (field.FactionMember.Faction == Faction.Neutral || !Services.FactionService.IsOrigin(field))
            {
                return;
            }

            // The loser is read from the field on each of these lines, and the field transfer runs
            // last.
            Services.UnitsService.RemoveAllUnits(field.FactionMember.Faction);
            Services.FactionService.FactionLost(field.FactionMember.Faction);
            Services.MapService.TransferAllFields(field.FactionMember.Faction, attackerFaction);
        }

        public int GetSpawnAmount(ICity city)
        {
            float spawnRate = 1f;
            if (Services.FactionService.AIControlled(city.Faction))
            {
                spawnRate = GetAISpawnRateByDifficulty();
            }

            // Human factions use a rate of 1. For example, a roll of 5 with an AI rate of 1.5
            // gives 7 once the cast truncates.
            int baseAmount = (int)(UnityEngine.Random.Range(city.MinIncrease, city.MaxIncrease) * spawnRate);
            return CalclateCitySpawnFor(city, baseAmount);
        }

        private int CalclateCitySpawnFor(ICity city, int baseAmount)
        {
            // The key is built from X and Y so it matches the Vector2Int keys loaded from
            // CitiesSettings.
            var position = new Vector2Int(city.Field.X, city.Field.Y);
            if (!citySpawns.ContainsKey(position))
            {
                return baseAmount;
            }

            var change = citySpawns[position];

            // A change with spawn off makes the city produce nothing, whatever the base was.
            if (!change.spawn)
            {
                return 0;
            }

            // The change is added to the base. For example, a base of 4 and a change of -1 give 3.
            return baseAmount + change.spawnwChange;

        }

        public void ChangeSpawn(CitySpawnChange change)
        {
            // The indexer adds a new entry or replaces the existing one for that position.
            citySpawns[change.field] = change;
        }

        private float GetAISpawnRateByDifficulty()
        {
            switch (Services.GamePlaySettingsService.Difficulty)
            {
                case Difficulty.Easy:
                    return Settings.AIUnitsSpawnEasy;
                case Difficulty.Medium:
                    return Settings.AIUnitsSpawnMedium;
                case Difficulty.Hard:
                    return Settings.AIUnitsSpawnHard;
                default:
                    throw new System.NotImplementedException();
            }
        }

        public string GetNameForTown()
        {
            return GetUniqueName(Settings.GetTownsNames);
        }

        public string GetNameForCapital()
        {
            return GetUniqueName(Settings.GetCapitalNames);
        }

        private string GetUniqueName(string[] array)
        {
            // The names are shuffled, and the first one not yet used is taken. Picks are therefore
            // random but unique until OnGameEnd clears usedNames.
            ArrayShuffler.Shuffle(array);
            for (int i = 0; i < array.Length; i++)
            {
                if (!usedNames.Contains(array[i]))
                {
                    usedNames.Add(array[i]);
                    return array[i];
                }
            }

            // Reached once every name in the array has been used this game.
            throw new Exception("Not enough unique names!");
        }
    }
}
