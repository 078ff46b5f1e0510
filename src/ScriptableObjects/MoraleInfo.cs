using Rendania.Model;
using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// Morale bounds and the morale changes of combat, captures and idle units. Units start in the
    /// middle of the bounds.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/Settings/MoraleInfo")]
    public class MoraleInfo : ScriptableObject
    {
        public int MinMorale = 0;
        public int MaxMorale = 100;

        public MoraleImpact Attacked = new MoraleImpact
        {
            AttackerFactionImpact = 0,
            AttackerUnitImpact = 0,
            NearbyAttackerUnitsImpact = 0,
            NearbyDefenderUnitsImpact = -3,
            NearbyImpactDistance = 1
        };

        public MoraleImpact AttackWon = new MoraleImpact
        {
            AttackerFactionImpact = 0,
            AttackerUnitImpact = 5,
            NearbyAttackerUnitsImpact = 2,
            NearbyDefenderUnitsImpact = -3,
            NearbyImpactDistance = 2
        };

        public MoraleImpact TownCaptured = new MoraleImpact
        {
            AttackerFactionImpact = 0,
            AttackerUnitImpact = 5,
            NearbyAttackerUnitsImpact = 3,
            NearbyDefenderUnitsImpact = -3,
            NearbyImpactDistance = 2
        };

        public MoraleImpact CapitalCaptured = new MoraleImpact
        {
            AttackerFactionImpact = 0,
            AttackerUnitImpact = 10,
            NearbyAttackerUnitsImpact = 5,
            NearbyDefenderUnitsImpact = -5,
            NearbyImpactDistance = 3
        };

        /// <summary>
        /// A unit left unused for more than this many turns, outside a city, gets UnusedUnitImpact
        /// at the start of its faction's turn.
        /// </summary>
        public int TurnsToImpactUnusedUnit = 2;
        public int UnusedUnitImpact = -3;
    }
}
