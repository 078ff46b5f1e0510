/*
 * Equality comparer for Faction that compares with == and uses the value cast to int as its hash,
 * so equal factions always hash alike.
 */
using System.Collections.Generic;

public struct FactionComparer : IEqualityComparer<Faction>
{
    public bool Equals(Faction x, Faction y)
    {
        return x == y;
    }

    public int GetHashCode(Faction obj)
    {
        return (int)obj;
    }
}
