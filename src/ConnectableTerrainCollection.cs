using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Sprites of one terrain type whose tiles join their same-type neighbours. The joined sides form a
/// six-bit mask (bit i set when side i joins, sides counted clockwise from up); sprites[mask] is
/// the sprite for that pattern, and a shorter list wraps around.
/// </summary>
[Serializable]
public class ConnectableTerrainCollection
{
    public FieldType type;
    public List<Sprite> sprites = new List<Sprite>();

    public Sprite GetSprite(int mask)
    {
        return sprites.Count == 0 ? null : sprites[mask % sprites.Count];
    }
}
