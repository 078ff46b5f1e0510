using System.Collections.Generic;
using UnityEngine;

namespace Rendania.AI.Actions
{
    /// <summary>
    /// A unit's computer control: the first possible action in list order is the unit's move.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/AI/Behaviour")]
    public class AIBehaviour : ScriptableObject
    {
        public List<AIAction> actions = new List<AIAction>();

        public List<AIAction> Actions => actions;
    }
}
