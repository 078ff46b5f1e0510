using Rendania.AI.Actions;
using UnityEngine;

/// <summary>
/// Everything a pooled unit needs to take its place on the map. Units spawned by cities and the
/// neutral faction have no id (-1) and no patrol path.
/// </summary>
public class UnitSetupCommand
{
    public int id;
    public int count;
    public Vector2Int[] patrolPath;
    public IField field;
    public Faction faction;

    /// <summary>
    /// Left null for the pool service to fill with the faction's default behaviour.
    /// </summary>
    public AIBehaviour aiBehaviour;

    public UnitSetupCommand(int count, IField field, Faction faction)
        : this(-1, count, null, field, faction, null)
    {
    }

    public UnitSetupCommand(int id, int count, Vector2Int[] patrolPath, IField field, Faction faction, AIBehaviour customBehaviour)
    {
        this.id = id;
        this.count = count;
        this.patrolPath = patrolPath;
        this.field = field;
        this.faction = faction;
        aiBehaviour = customBehaviour;
    }
}
