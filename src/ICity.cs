/// <summary>
/// A city owned by a faction on a field, with a MinIncrease/MaxIncrease range and two spawn calls.
/// </summary>
public interface ICity
{
    public Faction Faction { get; }

    public IField Field { get; }
    
    public int MinIncrease { get; }

    public int MaxIncrease { get; }

    void Spawn();

    void Spawn(int count);

    void ChengeUnitsIncrease(int change);
}
