/*
 * Holds turn and pacing settings as an editor-made asset: base moves, extra moves per lost player,
 * the next-turn and between-AI-move delays, and the fast-forward scale.
 */
using UnityEngine;

namespace ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/GameplayInfo")]
    public class GameplayInfo : ScriptableObject
    {
        public int BaseMoves = 3;
        public int MovesPerLostPlayer = 1;
        public float NextTurnDelay = 0.5f;
        public float BetweenAIMovesDelay = 0.3f;
        public float FastForwardScale = 3f;
    }
}
