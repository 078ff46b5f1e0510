namespace Rendania.Model
{
    /// <summary>
    /// A race is unlocked once the player's stat of this type reaches value.
    /// </summary>
    [System.Serializable]
    public class RaceRequirement
    {
        public RaceRequirementType type;
        public int value;
    }
}
