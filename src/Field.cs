/*
 * A hex map tile holds its grid coordinates, its neighbour list, a terrain type and a movement
 * cost, plus the sprites and town label that display it. Setup either makes a plain grass tile
 * from coordinates or rebuilds a saved tile from a FieldModel, and both empty the neighbour list,
 * which a map generator fills afterwards. The SetAs methods set type and cost together, and the
 * town kinds also attach a Town or Capital component and show a name label. The CanBecome checks
 * read the type and the neighbours, so they only give meaningful answers once the neighbours are
 * filled.
 */
using System.Collections.Generic;
using System.Linq;
using Rendania.Model;
using TMPro;
using UnityEngine;

[Prefab("Prefabs/Field")]
[SelectionBase]
public class Field : HexMB, IField
{
    [SerializeField] private ComponentCache cache;
    public TextMeshPro TextMesh;
    public SpriteRenderer upgradeIcon;
    public SpriteRenderer spriteRenderer;

    public SpriteRenderer SpriteRenderer => spriteRenderer;

    public Vector3 Postion => transform.position;

    /// <summary>
    /// Clickable and FactionMember are fetched through the serialized component cache each time
    /// they are read.
    /// </summary>
    public IClickableField Clickable => cache.Get<ClickableField>();

    public IFactionMember FactionMember => cache.Get<FactionMember>();

    public new GameObject GameObject => gameObject;

    public new Transform Transform => transform;

    public int X { get; set; }

    public int Y { get; set; }

    public List<IField> nearbyFields { get; set; }

    public int MovementCost { get; private set; }

    /// <summary>
    /// A negative cost marks a tile as impassable, and only SetAsMountain sets one (-1).
    /// </summary>
    public bool Accessible => MovementCost >= 0;

    public FieldType Type { get; private set; }

    public void Setup(int x, int y)
    {
        X = x;
        Y = y;
        // The GameObject name becomes the coordinate text, e.g. "[3,5]" for x = 3, y = 5.
        name = ToString();

        SetupReferences();
        SetAsGrass();
    }

    public void Setup(FieldModel model)
    {
        X = model.x;
        Y = model.y;
        name = ToString();

        SetupReferences();

        SetAs(model.type);
        // The saved rotation is applied as an absolute z angle, replacing any earlier rotation,
        // before the saved sprite is assigned.
        AdjustRotation(model.rotation);
        AdjustSprite(model.sprite);
    }
    
    private void SetupReferences()
    {
        // A new empty list drops any earlier neighbours, so neighbours have to be linked after
        // Setup.
        nearbyFields = new List<IField>();
    }

    public override string ToString()
    {
        return $"[{X},{Y}]";
    }

    public void SetAsGrass()
    {
        Type = FieldType.Grass;
        MovementCost = 1;
    }

    public void SetAsForest()
    {
        Type = FieldType.Forest;
        MovementCost = 1;
    }

    public void SetAsSnow()
    {
        Type = FieldType.Snow;
        MovementCost = 1;
    }

    public void SetAsWater()
    {
        Type = FieldType.Water;
        MovementCost = 2;
    }

    public void SetAsMountain()
    {
        Type = FieldType.Mountain;
        MovementCost = -1;
    }

    public void SetAsTown()
    {
        Type = FieldType.Town;
        MovementCost = 2;
        // Town.Setup looks up this tile's IField on the same GameObject, so the component is added
        // here before the label is shown.
        GameObject.AddComponent<Town>().Setup();
        TextMesh.gameObject.SetActive(true);
        TextMesh.text = CitiesService.GetNameForTown();
    }

    public void SetAsCapital()
    {
        Type = FieldType.Capital;
        MovementCost = 2;
        GameObject.AddComponent<Capital>().Setup();
        TextMesh.gameObject.SetActive(true);
        TextMesh.text = CitiesService.GetNameForCapital();
        // The capital's label is scaled up to 1.2, and its sprite is drawn one sorting step higher
        // than before.
        TextMesh.transform.localScale = new Vector3(1.2f, 1.2f, 1.2f);
        spriteRenderer.sortingOrder += 1;
    }

    public void SetAs(FieldType type)
    {
        switch(type)
        {
            case (FieldType.Grass):
                SetAsGrass();
                break;
            case (FieldType.Water):
                SetAsWater();
                break;
            case (FieldType.Mountain):
                SetAsMountain();
                break;
            case (FieldType.Town):
                SetAsTown();
                break;
            case (FieldType.Capital):
                SetAsCapital();
                break;
            case (FieldType.Forest):
                SetAsForest();
                break;
            case (FieldType.Snow):
                SetAsSnow();
                break;
            default:
                // Any FieldType value without a case here throws.
                throw new System.NotImplementedException();
        }
    }
    
    public bool WaterNearby()
    {
        return nearbyFields.Any(f => f.IsWater());
    }

    public bool CityNearby()
    {
        return nearbyFields.Any(f => f.IsCity());
    }

    public bool CapitalNearby()
    {
        return nearbyFields.Any(f => f.IsCapital());
    }

    /// <summary>
    /// Towns and mountains need a grass tile with no town or capital next to it, while water only
    /// needs no capital next to it.
    /// </summary>
    public bool CanBecomeTown()
    {
        return IsGrass() && !CityNearby();
    }

    public bool CanBecomeWater()
    {
        return IsGrass() && !CapitalNearby();
    }

    public bool CanBecomeMountain()
    {
        return IsGrass() && !CityNearby();
    }
    
    public bool CanBecomeForest()
    {
        return IsGrass();
    }

    public bool CanBecomeSnow()
    {
        return IsGrass();
    }

    public bool IsGrass()
    {
        return Type == FieldType.Grass;
    }
    public bool IsTown()
    {
        return Type == FieldType.Town;
    }

    public bool IsWater()
    {
        return Type == FieldType.Water;
    }

    public bool IsMountain()
    {
        return Type == FieldType.Mountain;
    }

    public bool IsCapital()
    {
        return Type == FieldType.Capital;
    }

    public bool IsCity()
    {
        return IsTown() || IsCapital();
    }

    public bool IsForest()
    {
        return Type == FieldType.Forest;
    }

    public bool IsSnow()
    {
        return Type == FieldType.Snow;
    }

    public void AdjustToType()
    {
        // Connectable types get an edge sprite computed from their surroundings plus an extra
        // rotation, and other types get a random sprite for their type.
        if(AssetsReferences.IsConnectable(Type))
            AdjustEdgeSprite(EdgeGeneratorService.GetFieldSprite(this));
        else
            AdjustSprite(AssetsReferences.GetRandomField(Type));
    }

    private void AdjustSprite(Sprite sprite)
    {
        SpriteRenderer.sprite = sprite;
    }

    private void AdjustEdgeSprite(EdgeSprite edgeSprite)
    {
        AdjustSprite(edgeSprite.sprite);
        // Rotate adds to the current rotation instead of setting it, so the angle accumulates
        // across repeated calls.
        SpriteRenderer.transform.Rotate(new Vector3(0, 0, edgeSprite.zRot));
    }

    private void AdjustRotation(float zRotation)
    {
        spriteRenderer.transform.rotation = Quaternion.Euler(new Vector3(0, 0, zRotation));
    }

    public void ShowUpgrade(int stage)
    {
        // The permanent upgrade effect starts only while the icon is still hidden, which is the
        // first upgrade shown.
        if(!upgradeIcon.gameObject.activeInHierarchy)
            EffectsPoolService.ShowPermanentEffect(EffectType.CityUpgrade, transform);

        upgradeIcon.sprite = AssetsReferences.GetCityUpgradeIcon(stage);
        // Places the icon left of the label at half the text width plus 0.1 units from the label
        // origin, at the label's height; e.g. a label 2 units wide puts the icon at x = -1.1.
        upgradeIcon.transform.localPosition = new Vector2(TextMesh.mesh.bounds.size.x / -2 - 0.1f, TextMesh.transform.localPosition.y);
        upgradeIcon.gameObject.SetActive(true);
    }
}
