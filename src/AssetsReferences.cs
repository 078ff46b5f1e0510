/*
 * Serves the inspector-wired sprites and prefabs to the rest of the game. The GetRandom methods
 * draw a terrain sprite from a list through PickRandom. The For methods index a faction or race
 * list by the enum's int value, and the connectable lookups find the collection whose tiles join
 * their neighbours. Every random pick takes an optional System.Random, so a seeded generator
 * repeats the same picks; without one, RandomElement falls back to the engine's random numbers.
 */
using System.Collections.Generic;
using UnityEngine;
using Random = System.Random;

/// <summary>
/// Sprites and prefabs wired in the inspector. Lists named per faction, race or effect type are
/// indexed by that enum's int value; city upgrade icons are indexed by stage - 1.
/// </summary>
public class AssetsReferences : MonoBehaviour, IAssetsReferences
{
    [Header("Terrain (random picks)")]
    public List<Sprite> capitals;
    public List<Sprite> mountains;
    public List<Sprite> terrains;
    public List<Sprite> towns;
    public List<Sprite> waters;
    public List<Sprite> forests;
    public List<Sprite> snows;
    public List<ConnectableTerrainCollection> connectableTerrains;

    [Header("By faction")]
    public List<Sprite> factionTowns;
    public List<Sprite> factionCapitals;
    public List<Sprite> flags;
    public List<Sprite> ribbons;

    [Header("By race")]
    public List<Sprite> avatars;
    public List<Sprite> powerIcons;
    public List<Unit> units;

    [Header("Other")]
    public List<Sprite> upgradeIcons;
    public List<VisualEffect> effects;

    public Sprite GetRandomCapital(Random rng = null) => PickRandom(capitals, rng);

    public Sprite GetRandomMountain(Random rng = null) => PickRandom(mountains, rng);

    public Sprite GetRandomTerrain(Random rng = null) => PickRandom(terrains, rng);

    public Sprite GetRandomTown(Random rng = null) => PickRandom(towns, rng);

    public Sprite GetRandomWater(Random rng = null) => PickRandom(waters, rng);

    /// <summary>
    /// Grass maps to the general terrain list, and Forest and Snow have no GetRandom wrapper, so
    /// they go straight to PickRandom. A type with no case throws, while a case whose list is null
    /// or empty returns null.
    /// </summary>
    public Sprite GetRandomField(FieldType type, Random rng = null)
    {
        switch (type)
        {
            case FieldType.Grass:
                return GetRandomTerrain(rng);
            case FieldType.Water:
                return GetRandomWater(rng);
            case FieldType.Mountain:
                return GetRandomMountain(rng);
            case FieldType.Town:
                return GetRandomTown(rng);
            case FieldType.Capital:
                return GetRandomCapital(rng);
            case FieldType.Forest:
                return PickRandom(forests, rng);
            case FieldType.Snow:
                return PickRandom(snows, rng);
            default:
                throw new System.NotImplementedException("No sprites for: " + type);
        }
    }

    /// <summary>
    /// Each of these lookups needs the list to hold an entry at the enum's int value; a shorter
    /// list throws ArgumentOutOfRangeException.
    /// </summary>
    public Sprite GetTownFor(Faction faction) => factionTowns[(int)faction];

    public Sprite GetCapitalFor(Faction faction) => factionCapitals[(int)faction];

    public Sprite GetFlagFor(Faction faction) => flags[(int)faction];

    public Sprite GetRibbonFor(Faction faction) => ribbons[(int)faction];

    public Sprite GetAvatarFor(Race race) => avatars[(int)race];

    public Sprite GetPowerIconFor(Race race) => powerIcons[(int)race];

    /// <summary>
    /// Stages above the last icon use the last one.
    /// </summary>
    public Sprite GetCityUpgradeIcon(int stage) => upgradeIcons[System.Math.Clamp(stage - 1, 0, upgradeIcons.Count - 1)];

    public Unit GetUnitPrefab(Race race) => units[(int)race];

    public VisualEffect GetEffectPrefab(EffectType type) => effects[(int)type];

    /// <summary>
    /// Only types with a collection that holds sprites join their neighbours.
    /// </summary>
    public bool IsConnectable(FieldType type)
    {
        var collection = GetConnectableTerrains(type);
        return collection != null && collection.sprites.Count > 0;
    }

    public ConnectableTerrainCollection GetConnectableTerrains(FieldType type)
    {
        // Find returns the first collection of that type, so a later duplicate of the same type is
        // never reached, and no match gives null.
        return connectableTerrains == null ? null : connectableTerrains.Find(c => c.type == type);
    }

    /// <summary>
    /// An empty list gives null.
    /// </summary>
    private static Sprite PickRandom(List<Sprite> sprites, Random rng)
    {
        return sprites == null || sprites.Count == 0 ? null : sprites.RandomElement(rng);
    }
}
