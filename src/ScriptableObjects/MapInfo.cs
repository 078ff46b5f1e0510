using Rendania.Model;
using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// The random map: its model (size, actors at the four capitals, turn order, game manager,
    /// powers) and the generator settings. Each min/max pair feeds Random.Next, so max is exclusive.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/Settings/MapInfo")]
    public class MapInfo : ScriptableObject
    {
        public MapModel model;

        /// <summary>
        /// Capitals and satellite towns count toward the towns drawn.
        /// </summary>
        public int minTowns = 10;
        public int maxTowns = 13;

        public int waterIterations = 2;
        public int minReservoirs = 2;
        public int maxReservoirs = 4;
        public int minReservoirsIncrease = 1;
        public int maxReservoirsIncrease = 3;

        public int forestsIterations = 3;
        public int minForestsSeeds = 3;
        public int maxForsetsSeeds = 5;
        public int minForestsIncrease = 1;
        public int maxForestsIncrease = 3;

        public int snowIterations = 2;
        public int minSnowSeeds = 2;
        public int maxSnowSeeds = 4;
        public int minSnowIncrease = 1;
        public int maxSnowIncrease = 3;

        /// <summary>
        /// Mountains never touch a city, so they are only seeded, not grown: growing often finds no
        /// room and stops the generation.
        /// </summary>
        public int mountainsIterations = 0;
        public int minMountainsSeeds = 3;
        public int maxMountainsSeeds = 6;
        public int minMountainsIncrease = 1;
        public int maxMountainsIncrease = 2;

        /// <summary>
        /// A new settings object on every call; the caller sets the seed.
        /// </summary>
        public RandomMap GetMap()
        {
            return new RandomMap
            {
                minTowns = minTowns,
                maxTowns = maxTowns,
                waterIterations = waterIterations,
                minReservoirs = minReservoirs,
                maxReservoirs = maxReservoirs,
                minReservoirsIncrease = minReservoirsIncrease,
                maxReservoirsIncrease = maxReservoirsIncrease,
                forestsIterations = forestsIterations,
                minForestsSeeds = minForestsSeeds,
                maxForsetsSeeds = maxForsetsSeeds,
                minForestsIncrease = minForestsIncrease,
                maxForestsIncrease = maxForestsIncrease,
                snowIterations = snowIterations,
                minSnowSeeds = minSnowSeeds,
                maxSnowSeeds = maxSnowSeeds,
                minSnowIncrease = minSnowIncrease,
                maxSnowIncrease = maxSnowIncrease,
                mountainsIterations = mountainsIterations,
                minMountainsSeeds = minMountainsSeeds,
                maxMountainsSeeds = maxMountainsSeeds,
                minMountainsIncrease = minMountainsIncrease,
                maxMountainsIncrease = maxMountainsIncrease,
                model = model
            };
        }
    }
}
