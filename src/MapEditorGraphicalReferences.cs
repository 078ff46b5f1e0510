/*
 * Holds one default sprite per terrain type, set in the inspector, and returns the sprite matching
 * a given FieldType; a type without a case throws NotImplementedException.
 */
using System;
using UnityEngine;

public class MapEditorGraphicalReferences : MonoBehaviour
{
    public Sprite defaultGrass;
    public Sprite defaultWater;
    public Sprite defaultMountain;
    public Sprite defaultTown;
    public Sprite defaultCapital;
    public Sprite defaultForest;
    public Sprite defaultSnow;

    /// <summary>
    /// The seven cases match those in Field.SetAs, so a new terrain type needs a sprite field and a
    /// case here as well.
    /// </summary>
    public Sprite GetDefaultSpriteFor(FieldType type)
    {
        switch(type)
        {
            case FieldType.Grass:
                return defaultGrass;
            case FieldType.Water:
                return defaultWater;
            case FieldType.Mountain:
                return defaultMountain;
            case FieldType.Town:
                return defaultTown;
            case FieldType.Capital:
                return defaultCapital;
            case FieldType.Forest:
                return defaultForest;
            case FieldType.Snow:
                return defaultSnow;
            default:
                throw new NotImplementedException();
        }
    }
}
