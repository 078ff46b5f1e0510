/*
 * Spawns neutral units on maps that have a neutral faction, within three caps: units currently on
 * the map, units spawned over the whole game and units per turn. The number to spawn starts at a
 * minimum and grows through independent chance rolls. Candidate fields are shuffled with the map's
 * random source, and the first ones each receive a unit stack whose size grows with the turn
 * count.
 */
using System.Collections.Generic;
using Rendania.Model;
using UnityEngine;

namespace Rendania.Services
{
    public class NeutralFactionService : Service, INeutralFactionService
    {
        private int spawnedUnits;
        private readonly List<IField> reusableList = new List<IField>();
        
        public override void OnGameStart()
        {
            spawnedUnits = 0;
            Services.RacesService.RemovePowerCharge(Faction.Neutral);
        }
        
        public void SpawnUnits()
        {
            if (!Services.MapService.NeutralFaction)
                return;
            
            Spawn(CalculateAmountToSpawn(Services.UnitsService.GetAllUnits(Faction.Neutral).Count));
        }
        
        private void Spawn(int toSpawn)
        {
            if (toSpawn <= 0)
                return;

            var fieldsToSpawnOn = FindFieldsToSpawnOn();
            if (fieldsToSpawnOn.Count == 0)
            {
                Log.Warning($"Can't find any field to spawn neutral unit on!");
                return;
            }
            
            SpawnOn(fieldsToSpawnOn, Mathf.Min(toSpawn, fieldsToSpawnOn.Count));
        }

        private void SpawnOn(List<IField> fields, int count)
        {
            ListShuffler.Shuffle(fields, Services.MapService.MapRandom);
            for (int i = 0; i < count; i++)
            {
                var command = new UnitSetupCommand(RandomUnitsNum(), fields[i], Faction.Neutral);
                Services.UnitsPoolService.LoadUnit(command, Race.Neutral);
            }
        }

        private int RandomUnitsNum()
        {
            // Stack size grows linearly with the turn count: a base roll of 4 with a multiplier of
            // 0.1 on turn 5 gives 4 × 1.5 = 6, truncated to an int and capped at UnitMaxCount.
            var stepMultiplayer = Settings.NeutralSpawnPerTurnMultiplayer * Services.TurnService.TurnCount;
            var unitsCount = (int) (Random.Range(Settings.MinBasicNeutralUnitSpawn, Settings.MaxBasicNeutralUnitSpawn) * (1 + stepMultiplayer));
            return Mathf.Min(Settings.UnitMaxCount, unitsCount);
        }

        private int CalculateAmountToSpawn(int current)
        {
            var possible = GetPossibleUnitsCount(current);
            var count = Settings.MinNeutralUnitsPerTurn;
            // There is one roll per slot between the minimum and the cap. With minimum 1, cap 4
            // and chance 0.5, three rolls can raise the count to 4. When the cap is below the
            // minimum no roll runs, and the returned value falls to the cap, which can be zero or
            // less.
            for (int i = count; i < possible; i++)
            {
                if (Random.Range(0f, 1f) < Settings.NeutralUnitsSpawnChance)
                    count++;   
            }

            spawnedUnits += count;
            return Mathf.Min(possible, count);
        }

        private int GetPossibleUnitsCount(int current)
        {
            // The tightest cap wins: 10 allowed with 8 present leaves 2, 30 per game with 29
            // spawned leaves 1, and a per-turn limit of 3 then gives 1.
            var limitLeft = Mathf.Min(Settings.MaxNeutralUnits - current, Settings.MaxNeutralUnitsWholeGame - spawnedUnits);
            return Mathf.Min(limitLeft, Settings.MaxNeutralUnitsPerTurn);
        }

        private List<IField> FindFieldsToSpawnOn()
        {
            // The same list instance is returned on each call and cleared on the next, so callers
            // must finish with it first.
            reusableList.Clear();
            var fields = Services.MapService.Map.fields;
            for (int i = 0; i < fields.Count; i++)
            {
                if (CanSpawnOn(fields[i]))
                    reusableList.Add(fields[i]);
            }
            
            return reusableList;
        }

        private bool CanSpawnOn(IField field)
        {
            return field.Accessible
                   && !field.IsCity()
                   && Services.UnitsService.FieldIsEmpty(field)
                   && Services.PowerUpsService.FieldIsEmpty(field)
                   && IsNotCloseToAnyCapital(field);
        }

        private bool IsNotCloseToAnyCapital(IField field)
        {
            for (int i = 0; i < Services.CitiesService.Capitals.Count; i++)
            {
                if (Services.PathFindingService.Distance(Services.CitiesService.Capitals[i], field) < Settings.MinCapitalDistanceToNeutralSpawn)
                    return false;
            }

            return true;
        }
    }
}
