/*
 * Contract for one map cell: its Unity objects, grid X and Y, terrain type, access, movement cost,
 * click handling, faction ownership and neighbours. Setup takes either raw coordinates or a
 * FieldModel. The CanBecome*, Is* and SetAs* groups each work per FieldType, and the CityNearby
 * and WaterNearby checks look at surroundings.
 */
using System.Collections.Generic;
using UnityEngine;

public interface IField
{
    GameObject GameObject { get; }

    Transform Transform { get; }

    SpriteRenderer SpriteRenderer { get; }
    
    Vector3 Postion { get; }
    
    FieldType Type { get; }

    bool Accessible { get; }
    
    IClickableField Clickable { get; }
    
    IFactionMember FactionMember { get; }

    int MovementCost { get; }

    /// <summary>
    /// The neighbour list is settable, so adjacency can be assigned from outside after the field is
    /// created.
    /// </summary>
    List<IField> nearbyFields { get; set; }

    int X { get; set; }
    
    int Y { get; set; }

    void Setup(int x, int y);

    void Setup(Rendania.Model.FieldModel model);

    bool CanBecomeMountain();

    bool CanBecomeTown();

    bool CanBecomeWater();

    bool CanBecomeForest();

    bool CanBecomeSnow();

    bool CityNearby();

    bool WaterNearby();

    bool IsCapital();

    bool IsCity();
    
    bool IsGrass();

    bool IsMountain();

    bool IsForest();

    bool IsSnow();

    bool IsTown();
    
    bool IsWater();

    void SetAsCapital();
    
    void SetAsGrass();

    void SetAsMountain();
    
    void SetAsTown();
    
    void SetAsWater();

    void SetAsForest();

    void SetAsSnow();

    void AdjustToType();

    void ShowUpgrade(int stage);

    string ToString();
}
