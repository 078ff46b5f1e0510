using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// Per difficulty: the factor on computer factions' city spawns and the chance (0..1) that a
    /// computer move is picked at random instead of by value.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/Settings/DifficultyInfo")]
    public class DifficultyInfo : ScriptableObject
    {
        public float AIUnitsSpawnEasy = 0.8f;
        public float AIUnitsSpawnMedium = 1f;
        public float AIUnitsSpawnHard = 1.3f;
        public float AIMistakeChanceEasy = 0.3f;
        public float AIMistakeChanceMedium = 0.15f;
        public float AIMistakeChanceHard = 0.05f;
    }
}
