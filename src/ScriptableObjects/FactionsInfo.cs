/*
 * Holds faction settings as an editor-made asset: a display color for each playing faction and the
 * order in which factions take their turns.
 */
using System.Collections.Generic;
using UnityEngine;

namespace ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/FactionsInfo")]
    public class FactionsInfo : ScriptableObject
    {
        /// <summary>
        /// Only the four playing factions get a color here; Neutral appears in the turn order but
        /// has none.
        /// </summary>
        public Color RedFactionColor = new Color(0.85f, 0.2f, 0.2f);
        public Color GreenFactionColor = new Color(0.25f, 0.7f, 0.3f);
        public Color BlueFactionColor = new Color(0.2f, 0.4f, 0.85f);
        public Color MagnetaFactionColor = new Color(0.8f, 0.25f, 0.75f);

        /// <summary>
        /// The order factions take their turns; neutral moves last.
        /// </summary>
        public List<Faction> turnsOrder = new List<Faction> { Faction.Red, Faction.Green, Faction.Blue, Faction.Magenta, Faction.Neutral };
    }
}
