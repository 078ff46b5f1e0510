/// <summary>
/// A member of a faction, whose Faction can be set and whose faction display can be refreshed.
/// </summary>
public interface IFactionMember
{
    Faction Faction { get; set; }

    void DisplayFaction();
}
