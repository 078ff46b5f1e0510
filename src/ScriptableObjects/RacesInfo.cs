using Rendania.Model;
using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// What unlocks each race; Devana is owned from the start and has no requirement.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/Settings/RacesInfo")]
    public class RacesInfo : ScriptableObject
    {
        public RaceRequirement svarog = new RaceRequirement { type = RaceRequirementType.GamesPlayed, value = 3 };
        public RaceRequirement nyja = new RaceRequirement { type = RaceRequirementType.GamesWon, value = 2 };
        public RaceRequirement veles = new RaceRequirement { type = RaceRequirementType.PowersUsed, value = 10 };
    }
}
