/*
 * Contract for a unit on the map: an IHexMB with a current field, an origin field, a faction, an
 * animator, click handling and an optional patrol route. Count and Morale are read-only here, so
 * callers change them through Reinforce, the damage and kill calls and the morale methods. MoveTo
 * reports completion through its callback, and OnMoveComplete is a separate settable hook.
 */
using System;
using Rendania.AI.Actions;
using UnityEngine;

public interface IUnit : IHexMB
{
    Action OnMoveComplete { get; set; }

    IClickableUnit Clickable { get; }

    IFactionMember FactionMember { get; }

    IUnitAnimator UnitAnimator { get;  }

    IField Field { get; }

    IField OriginField { get; }

    Vector2Int LastPatrolPoint { get; }

    /// <summary>
    /// PatrolPoints is settable while LastPatrolPoint is read-only. Both use Vector2Int
    /// coordinates, the same form IMapService.GetField accepts.
    /// </summary>
    Vector2Int[] PatrolPoints { get; set; }

    AIBehaviour Behaviour { get; }

    int Reach { get; }
    
    int Count { get; }
    
    int Morale { get; }
    
    int LastUsedTurn { get; }

    bool Used { get; }
    
    bool Patrolling { get; }
    
    int Id { get; }

    void Setup(UnitSetupCommand command);

    void MoveTo(IField field, Action onComplete);

    void Reinforce(int count, int morale);

    /// <summary>
    /// Damage comes in two forms: PercentageDamage takes a float, while KillUnits takes an exact
    /// int amount.
    /// </summary>
    void PercentageDamage(float damage);

    void KillUnits(int amount);

    void AddMorale(int amount);

    void AddMoraleWithoutLimit(int amount);

    void RemoveMorale(int amount);

    void ChangeMorale(int change);
    
    int GetCombatPoints();

    void Enable();

    void Disable();

    void Remove();

    void ResetState();

    void UnitPicked();

    void UnitUnpicked();
}
