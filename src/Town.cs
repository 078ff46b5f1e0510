/*
 * A town on a tile spawns units for the owning faction, either as a new unit on an empty tile or
 * by topping up the unit already there up to the tile's free capacity. Raising its growth range
 * updates the tile's upgrade icon. It reacts to capture events for its own tile by swapping the
 * sprite and playing a sound and an effect. Setup must run first, since it reads the tile and
 * subscribes to capture events.
 */
using UnityEngine;

public class Town : HexMB, ICity
{
    public Faction Faction => Field.FactionMember.Faction;
    public IField Field { get; private set; }

    private int minIncrease;
    public int MinIncrease
    {
        get { return minIncrease; }
        // MinIncrease is clamped to at least 1 and MaxIncrease below to at most 99, so repeated
        // raises stop at 99.
        protected set { minIncrease = Mathf.Max(1, value); }
    }

    private int maxIncrease;
    public int MaxIncrease
    {
        get { return maxIncrease; }
        protected set { maxIncrease = Mathf.Min(99, value); }
    }

    public void Setup()
    {
        SetupReferences();
        SetupSettings();
        SetupEvents();
    }

    private void SetupReferences()
    {
        Field = GetComponent<IField>();
    }

    private void SetupEvents()
    {
        CitiesService.OnCityTaken += OnCityCaputred;
    }

    protected virtual void SetupSettings()
    {
        MinIncrease = Settings.TownMinIncrease;
        MaxIncrease = Settings.TownMaxIncrease;
    }

    public void Spawn()
    {
        Spawn(RandomUnitsNum());
    }

    public void Spawn(int count)
    {
        // A zero or negative count spawns nothing.
        if(count <= 0)
            return;

        if(UnitsService.FieldIsEmpty(Field))
            SpawnNewUnit(count);
        else
            AddUnits(count);
    }

    private void SpawnNewUnit(int count)
    {
        UnitsPoolService.LoadUnit(new UnitSetupCommand(count, Field, Faction), RacesService.GetRace(Faction));
    }

    private void AddUnits(int count)
    {
        int capacity = UnitsService.FieldCapacityLeft(Field);
        // Adds no more than the free capacity; e.g. 5 requested with 3 free adds 3.
        UnitsService.AddUnits(Field, Mathf.Min(capacity, count));
    }

    private int RandomUnitsNum()
    {
        return CitiesService.GetSpawnAmount(this);
    }

    public void ChengeUnitsIncrease(int change)
    {
        MinIncrease += change;
        MaxIncrease += change;
        Field.ShowUpgrade(CalculateUpgradeStage());
    }

    private int CalculateUpgradeStage()
    {
        // The stage comes from MaxIncrease: below 50 is stage 1, 50 to 74 is stage 2 and 75 or
        // more is stage 3; e.g. 60 gives stage 2.
        if(MaxIncrease < 50)
            return 1;

        if(MaxIncrease < 75)
            return 2;

        return 3;
    }

    private void OnCityCaputred(IField field, Faction attackerFaction, bool captured)
    {
        if(field != Field)
            return;

        // The sprite changes for any event on this tile, including events where captured is false.
        Field.SpriteRenderer.sprite = GetSprite(attackerFaction);

        if(!captured)
            return;

        PlayCapturedSound();
        ShowCapturedEffect();
    }

    protected virtual Sprite GetSprite(Faction attackerFaction)
    {
        return AssetsReferences.GetTownFor(attackerFaction);
    }

    protected virtual void ShowCapturedEffect()
    {
        EffectsPoolService.ShowEffect(EffectType.TownCaptured, transform);
    }

    private void PlayCapturedSound()
    {
        // Uses the empty-city sound when the tile's faction is Neutral at the moment of the event.
        var sound = Faction == Faction.Neutral ? SoundReferences.UnitEmptyCityCapture : SoundReferences.UnitCityCapture;
        SoundsManager.PlaySoundEffect(sound);
    }
}
