/*
 * Lookup contract for the sprites, prefabs and terrain data used to build and dress the map.
 * Random picks per terrain kind take an optional generator. Faction- and race-keyed getters return
 * matching art, and IsConnectable and GetConnectableTerrains describe which field types join with
 * neighbours.
 */
using UnityEngine;
using Random = System.Random;

public interface IAssetsReferences
{
    Sprite GetRandomCapital(Random rng = null);
    
    Sprite GetRandomMountain(Random rng = null);
    
    Sprite GetRandomTerrain(Random rng = null);
    
    Sprite GetRandomTown(Random rng = null);
    
    Sprite GetRandomWater(Random rng = null);
    
    Sprite GetRandomField(FieldType type, Random rng = null);

    Sprite GetTownFor(Faction faction);
    
    Sprite GetCapitalFor(Faction faction);
    
    Sprite GetFlagFor(Faction faction);
    
    Sprite GetRibbonFor(Faction faction);
    
    Sprite GetAvatarFor(Race race);

    Sprite GetPowerIconFor(Race race);

    Sprite GetCityUpgradeIcon(int stage);

    Unit GetUnitPrefab(Race race);

    VisualEffect GetEffectPrefab(EffectType type);

    bool IsConnectable(FieldType type);
    
    ConnectableTerrainCollection GetConnectableTerrains(FieldType type);
}
