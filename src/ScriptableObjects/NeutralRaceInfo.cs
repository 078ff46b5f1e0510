using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// Limits and sizes of the neutral units that spawn on free fields away from capitals.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/Settings/NeutralRaceInfo")]
    public class NeutralRaceInfo : ScriptableObject
    {
        public int MaxNeutralUnits = 6;
        public int MaxNeutralUnitsWholeGame = 30;
        public int MaxNeutralUnitsPerTurn = 2;
        public int MinNeutralUnitsPerTurn = 0;
        public float NeutralUnitsSpawnChance = 0.3f;
        public int MinCapitalDistanceToNeutralSpawn = 3;
        public int MinBasicNeutralUnitSpawn = 3;
        public int MaxBasicNeutralUnitSpawn = 8;
        /// <summary>
        /// Neutral stacks grow by this share per turn: 0.05 makes them half again as big by turn
        /// 10.
        /// </summary>
        public float NeutralSpawnPerTurnMultiplayer = 0.05f;
    }
}
