/// <summary>
/// Map factions in order Neutral, Red, Green, Blue, Magenta, with None last at value 5.
/// </summary>
public enum Faction : int
{
    Neutral, Red, Green, Blue, Magenta,
    None
}
