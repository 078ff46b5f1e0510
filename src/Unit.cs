using System;
using System.Collections;
using System.Collections.Generic;
using Rendania.AI.Actions;
using UnityEngine;

/// <summary>
/// A stack of troops on one field. Setup registers it on its field; a move either walks into an
/// empty field and takes it over, merges into a friendly stack or fights the enemy stack there.
/// Morale stays within the settings' bounds unless added without limit.
/// </summary>
public class Unit : HexMB, IUnit
{
    /// <summary>
    /// Movement points per turn; MapService.HighlightReach supports at most 2.
    /// </summary>
    public int reach = 2;

    private bool removed;

    public Action OnMoveComplete { get; set; }

    public IClickableUnit Clickable => GetComponent<ClickableUnit>();

    public IFactionMember FactionMember => GetComponent<FactionMember>();

    public IUnitAnimator UnitAnimator => GetComponent<IUnitAnimator>();

    private IUnitEffectsManager EffectsManager => GetComponent<IUnitEffectsManager>();

    public IField Field { get; private set; }

    public IField OriginField { get; private set; }

    /// <summary>
    /// Starts as the origin field's position and follows every patrol point the unit stands on.
    /// </summary>
    public Vector2Int LastPatrolPoint { get; private set; }

    public Vector2Int[] PatrolPoints { get; set; }

    public AIBehaviour Behaviour { get; private set; }

    public int Reach => reach;

    public int Count { get; private set; }

    public int Morale { get; private set; }

    public int LastUsedTurn { get; private set; }

    /// <summary>
    /// Set while the unit is disabled: after it acted, or outside its faction's turn.
    /// </summary>
    public bool Used { get; private set; }

    public bool Patrolling => PatrolPoints != null && PatrolPoints.Length > 0;

    public int Id { get; private set; }

    private Faction Faction => FactionMember.Faction;

    #region Setup

    /// <summary>
    /// New and pooled units start at the middle of the morale range and disabled; their faction's
    /// next turn enables them.
    /// </summary>
    public void Setup(UnitSetupCommand command)
    {
        removed = false;
        Id = command.id;
        Count = command.count;
        Morale = (Settings.MinMorale + Settings.MaxMorale) / 2;
        Behaviour = command.aiBehaviour;
        PatrolPoints = command.patrolPath;
        Field = command.field;
        OriginField = command.field;
        LastPatrolPoint = new Vector2Int(Field.X, Field.Y);
        LastUsedTurn = TurnService.TurnCount;
        OnMoveComplete = null;

        FactionMember.Faction = command.faction;
        FactionMember.DisplayFaction();
        transform.position = Field.Transform.position;
        SetActive(true);

        ResetState();
        Disable();
        UnitsService.Register(this, Field);
    }

    public void ResetState()
    {
        StopAllCoroutines();
        Clickable.ResetState();
        UnitAnimator.ResetState();
    }

    #endregion

    #region Moving

    public void MoveTo(IField field, Action onComplete)
    {
        LastUsedTurn = TurnService.TurnCount;

        // Choosing its own field means the unit holds its ground.
        if (field == Field)
        {
            Finish(onComplete);
            return;
        }

        List<IField> path = PathFindingService.PathTo(MapService.Map, Field, field);

        switch (UnitsService.GetFieldStatus(field, Faction))
        {
            case FieldStatus.Empty:
                PlaySound(SoundReferences.UnitMove);
                UnitAnimator.AnimateMove(path, () => Occupy(field, onComplete));
                break;
            case FieldStatus.Friendly:
                PlaySound(SoundReferences.UnitMove);
                UnitAnimator.AnimateReinforcement(path, () => Merge(field, onComplete));
                break;
            default:
                PlaySound(SoundReferences.UnitAttackStart);
                UnitAnimator.AnimateAttack(path, UnitsService.WillWin(this, field), () => Attack(field, path, onComplete));
                break;
        }
    }

    private void Occupy(IField field, Action onComplete)
    {
        PlaySound(SoundReferences.UnitArrival);
        MoveIn(field);
        MapService.TakeoverField(this, field);
        Finish(onComplete);
    }

    /// <summary>
    /// Troops that don't fit stay behind on the unit's own field; with none left the unit is
    /// gone, merged into the stack.
    /// </summary>
    private void Merge(IField field, Action onComplete)
    {
        PlaySound(SoundReferences.UnitArrival);
        int left = UnitsService.Reinforce(this, field);

        if (left > 0)
        {
            Count = left;
            transform.position = Field.Transform.position;
        }
        else
        {
            Remove();
        }

        Finish(onComplete);
    }

    /// <summary>
    /// A ratio below 1 means this unit won: the defender is already beaten, and this unit loses
    /// that share of its troops before moving in. Otherwise this unit dies.
    /// </summary>
    private void Attack(IField field, List<IField> path, Action onComplete)
    {
        MoraleService.UnitAttacked(this, UnitsService.GetUnitAt(field).FactionMember.Faction);
        float ratio = UnitsService.Fight(this, field);
        bool won = ratio < 1;

        if (won)
        {
            EffectsManager.AttackWon(path);
            PlaySound(SoundReferences.UnitAttackWon);
        }
        else
        {
            EffectsManager.AttackLost(path);
            PlaySound(SoundReferences.UnitAttackLost);
        }

        StartCoroutine(After(won ? Settings.AttackWonEffectTime : Settings.AttackLostEffectTime, () =>
        {
            if (won)
            {
                PercentageDamage(ratio);
                if (!removed)
                {
                    MoveIn(field);
                    MapService.TakeoverField(this, field);
                }
            }
            else
            {
                KillUnits(Count);
            }

            Finish(onComplete);
        }));
    }

    private void MoveIn(IField field)
    {
        UnitsService.MovedTo(this, field);
        Field = field;
        transform.position = field.Transform.position;

        var point = new Vector2Int(field.X, field.Y);
        if (Patrolling && Array.IndexOf(PatrolPoints, point) >= 0)
            LastPatrolPoint = point;
    }

    /// <summary>
    /// The move counts for the faction even when the unit died in it. OnMoveComplete fires once
    /// and is cleared first, since UnitUsed may end the turn and a spawn may reuse this unit.
    /// </summary>
    private void Finish(Action onComplete)
    {
        var moveComplete = OnMoveComplete;
        OnMoveComplete = null;

        UnitsService.UnitUsed(this);
        onComplete?.Invoke();
        moveComplete?.Invoke();
    }

    private IEnumerator After(float time, Action action)
    {
        yield return new WaitForSeconds(time);
        action();
    }

    #endregion

    #region Count and morale

    public void Reinforce(int count, int morale)
    {
        // The new morale is the average over all troops.
        int total = Count + count;
        if (total > 0)
            Morale = (Count * Morale + count * morale) / total;

        Count = total;
    }

    public void PercentageDamage(float damage)
    {
        KillUnits((int)Math.Round(Count * Math.Min(1f, damage)));
    }

    public void KillUnits(int amount)
    {
        if (removed)
            return;

        Count = Mathf.Max(0, Count - amount);
        if (Count > 0)
        {
            Controller.Services.DirectorService.UnitsCountChanged();
            return;
        }

        UnitsService.UnitKilled(this);
        Remove();
    }

    /// <summary>
    /// Adding never lowers a morale that was raised past the cap without limit.
    /// </summary>
    public void AddMorale(int amount)
    {
        Morale = Mathf.Min(Morale + amount, Mathf.Max(Morale, Settings.MaxMorale));
    }

    public void AddMoraleWithoutLimit(int amount)
    {
        Morale += amount;
    }

    public void RemoveMorale(int amount)
    {
        Morale = Mathf.Max(Morale - amount, Mathf.Min(Morale, Settings.MinMorale));
    }

    public void ChangeMorale(int change)
    {
        if (change >= 0)
            AddMorale(change);
        else
            RemoveMorale(-change);
    }

    /// <summary>
    /// Troops weighted by morale: the middle of the morale range counts each troop once, the
    /// bounds shift that by half of UnitMoraleImpact either way. At least 1 while troops remain.
    /// </summary>
    public int GetCombatPoints()
    {
        float range = Mathf.Max(1, Settings.MaxMorale - Settings.MinMorale);
        float middle = (Settings.MaxMorale + Settings.MinMorale) / 2f;
        float weight = Math.Max(0f, 1f + Settings.UnitMoraleImpact * (Morale - middle) / range);
        return Mathf.Max(Count > 0 ? 1 : 0, (int)Math.Round(Count * weight));
    }

    #endregion

    #region State

    public void Enable()
    {
        Used = false;
        Clickable.Switch(true);
    }

    /// <summary>
    /// The collider goes off too, so taps on a used or enemy unit fall through to its field.
    /// </summary>
    public void Disable()
    {
        Used = true;
        Clickable.Switch(false);
    }

    /// <summary>
    /// Takes the unit off the map and hands it back to the pool; safe to call twice.
    /// </summary>
    public void Remove()
    {
        if (removed)
            return;

        removed = true;
        Clickable.UnHighlight();
        UnitsService.Unregister(this, Field);
        SetActive(false);
        UnitsPoolService.UnloadUnit(this);
    }

    public void UnitPicked()
    {
        PlaySound(SoundReferences.UnitPick);
        MapService.HighlightReach(Field, Reach);
    }

    public void UnitUnpicked()
    {
        MapService.UnHighlightReach();
    }

    #endregion

    private void PlaySound(AudioClip clip)
    {
        SoundsManager.PlaySoundEffect(clip);
    }
}
