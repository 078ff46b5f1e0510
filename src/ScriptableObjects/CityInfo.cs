using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// Units spawned per turn; each max is exclusive (integer Random.Range).
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/Settings/CityInfo")]
    public class CityInfo : ScriptableObject
    {
        public int TownMinIncrease = 2;
        public int TownMaxIncrease = 5;
        public int CapitalMinIncrease = 4;
        public int CapitalMaxIncrease = 8;
    }
}
