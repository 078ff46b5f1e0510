using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// Race powers of one map: whether they are on, how charges build up and how strong each power
    /// is.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/Settings/PowersInfo")]
    public class PowersInfo : ScriptableObject
    {
        public bool PowersEnabled = true;
        public int StartingCharges = 0;

        /// <summary>
        /// Charge progress per field taken; one whole charge at 1.
        /// </summary>
        public float SvarogChargePerField = 0.05f;
        public float DevanaChargePerField = 0.04f;
        public float NyjaChargePerField = 0.05f;
        public float VelesChargePerField = 0.04f;
        public float DefaultChargePerField = 0.05f;
        public bool NeutralFieldCharging = true;
        public bool FactionFieldCharging = true;
        /// <summary>
        /// Squared once per charge already held, so values below 1 slow charging quickly.
        /// </summary>
        public float PossessedChargeDecreaser = 0.7f;

        public int SvarogPowerMoraleGrowth = 15;
        /// <summary>
        /// Applied as given to enemy morale, so it is negative.
        /// </summary>
        public int SvarogPowerMoraleReduction = -15;
        public int VelesPowerCityGrowth = 2;
        public int DevanaPowerUnitsGrowth = 5;
        public int NyjaPowerDamage = 12;
    }
}
