/*
 * Places power-ups on free fields over time and applies them when a unit steps on one. From game
 * start it checks once per turn. Campaign maps never spawn; on other maps a spawn is blocked until
 * a minimum gap, guaranteed past a maximum gap and decided by a percentage roll in between. Each
 * active power-up is keyed by its field and holds its spawned instance and a consumption action.
 * That action runs with the services when UnitMovedTo reaches the field.
 */
using System.Collections.Generic;
using ScriptableObjects.PowerUps;
using UnityEngine;

namespace Rendania.Services
{
    public class PowerUpsService : Service, IPowerUpsService
    {
        private readonly Dictionary<IField, PowerUpData> powerUps;
        private int turnsWithoutSpawn;

        public PowerUpsService()
        {
            powerUps = new Dictionary<IField, PowerUpData>();
        }
        
        public override void OnGameStart()
        {
            powerUps.Clear();
            Services.TurnService.OnNextTurn += TryToSpawn;
            turnsWithoutSpawn = 0;
        }

        public override void OnGameEnd()
        {
            Services.TurnService.OnNextTurn -= TryToSpawn;
        }
        
        public List<IField> GetPowerUpsFields()
        {
            return new List<IField>(powerUps.Keys);
        }
        
        public bool FieldIsEmpty(IField field)
        {
            return !powerUps.ContainsKey(field);
        }

        private void TryToSpawn()
        {
            if (Services.MapService.IsCampaignMap)
                return;
            
            // With min 2, max 5 and chance 30, gaps of 0 and 1 never spawn, gaps of 2 to 5 spawn
            // on a 30 percent roll and 6 always spawns.
            if (!CanSpawn())
            {
                turnsWithoutSpawn++;
                return;
            }
            
            Spawn();
            // The gap resets after an attempt even when no free field was found.
            turnsWithoutSpawn = 0;
        }

        private void Spawn()
        {
            var powerUp = Settings.GetRandomPowerUp();
            var field = FindFieldForSpawn();
            if (field == null)
                return;
            powerUp.instance = UnityEngine.Object.Instantiate(powerUp.prefab, field.Transform);
            // CanSpawnOn excludes fields that already hold a power-up, so Add cannot hit a
            // duplicate key.
            powerUps.Add(field, powerUp);
        }

        public void UnitMovedTo(IField field)
        {
            if (powerUps.ContainsKey(field))
                ConsumePowerUp(field);
        }
        
        private void ConsumePowerUp(IField field)
        {
            // The visual is destroyed before the effect runs, and the entry is removed only after
            // consumption returns.
            var powerUp = powerUps[field];
            UnityEngine.Object.Destroy(powerUp.instance);
            powerUp.consumption(Services, field);
            powerUps.Remove(field);
            Controller.SoundsManager.PlaySoundEffect(Controller.SoundReferences.Powerup);
        }
        
        private bool CanSpawn()
        {
            if (turnsWithoutSpawn < Settings.PowerUpsMinTurnsBetweenSpawns)
                return false;
            
            if (turnsWithoutSpawn > Settings.PowerUpsMaxTurnsBetweenSpawns)
                return true;
            
            return Random.Range(0, 100) < Settings.PowerUpsChanceToSpawn;
        }
        
        private IField FindFieldForSpawn()
        {
            var possibleFields = Services.MapService.Map.fields.FindAll(CanSpawnOn);

            if (possibleFields.Count < 1)
            {
                Log.Warning($"No field for powerUp spawn, it should be nearly imposible.");
                return null;
            }

            return possibleFields.RandomElement();
        }
        
        private bool CanSpawnOn(IField field)
        {
            return !field.IsCity()
                   && field.Accessible
                   && Services.UnitsService.FieldIsEmpty(field)
                   && !powerUps.ContainsKey(field);
        }

        public PowerUpType? GetPowerUp(IField field)
        {
            return powerUps.ContainsKey(field) ? (PowerUpType?) powerUps[field].type : null;
        }
    }
}
