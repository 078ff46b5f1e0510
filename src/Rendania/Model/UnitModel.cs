using Rendania.AI.Actions;
using UnityEngine;

namespace Rendania.Model
{
    /// <summary>
    /// A unit placed by a predefined map. A null customBehaviour falls back to the faction's default
    /// AI; a null customPrefab uses the race's pooled unit.
    /// </summary>
    [System.Serializable]
    public class UnitModel
    {
        public int id;
        public int count;
        public Vector2Int[] patrolPath;
        public Vector2Int position;
        public Faction faction;
        public AIBehaviour customBehaviour;
        public Unit customPrefab;
    }
}
