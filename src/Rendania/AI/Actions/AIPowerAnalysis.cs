using UnityEngine;

namespace Rendania.AI.Actions
{
    /// <summary>
    /// How much a faction gains from using its power now. optionalTarget is the enemy unit's field
    /// for Nyja and the own town for Veles; placeToShow is where the camera goes.
    /// </summary>
    public class AIPowerAnalysis
    {
        public float value;
        public Vector3 placeToShow;
        public IField optionalTarget;
    }
}
