namespace Rendania.Model
{
    /// <summary>
    /// Morale changes for one kind of event. The faction impact goes to every unit of both
    /// factions; the nearby impacts reach units within NearbyImpactDistance of the acting unit.
    /// </summary>
    [System.Serializable]
    public class MoraleImpact
    {
        public int AttackerFactionImpact;
        public int AttackerUnitImpact;
        public int NearbyAttackerUnitsImpact;
        public int NearbyDefenderUnitsImpact;
        public int NearbyImpactDistance;
    }
}
