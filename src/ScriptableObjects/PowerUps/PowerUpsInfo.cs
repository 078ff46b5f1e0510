using System.Collections.Generic;
using UnityEngine;

namespace ScriptableObjects.PowerUps
{
    /// <summary>
    /// When pickups appear and which ones. Turns are counted per faction turn.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/Settings/PowerUpsInfo")]
    public class PowerUpsInfo : ScriptableObject
    {
        /// <summary>
        /// Percent chance per turn once MinTurnsBetweenSpawns have passed.
        /// </summary>
        public int ChanceToSpawn = 30;
        public int MinTurnsBetweenSpawns = 2;
        public int MaxTurnsBetweenSpawns = 6;

        /// <summary>
        /// The prefabs are the pickups' visuals, set where the assets are made.
        /// </summary>
        public List<PowerUpData> powerUps = new List<PowerUpData>
        {
            new PowerUpData { type = PowerUpType.Units, amount = 6 },
            new PowerUpData { type = PowerUpType.Morale, amount = 15 },
            new PowerUpData { type = PowerUpType.CityGrowth, amount = 1 },
            new PowerUpData { type = PowerUpType.Power, amount = 1 }
        };

        /// <summary>
        /// A fresh copy each time, since each placed pickup keeps its own instance.
        /// </summary>
        public PowerUpData GetRandomPowerUp()
        {
            return powerUps.RandomElement().Copy();
        }
    }
}
