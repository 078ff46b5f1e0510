/*
 * TutorialInfo ties a turn number to a Tutorial prefab, and TutorialsInfo keeps a list of these
 * and looks up the prefab for a given turn.
 */
using System.Collections.Generic;
using Rendania.View;
using UnityEngine;

namespace Rendania.ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/Tutorial")]
    public class TutorialInfo : ScriptableObject
    {
        public int turn;
        public View.Tutorial prefab;
    }

    [CreateAssetMenu(menuName = "Hex/Settings/Tutorials List")]
    public class TutorialsInfo : ScriptableObject
    {
        public List<TutorialInfo> tutorials;

        public Tutorial GetTutorialFor(int turn)
        {
            // Find returns the first match, so if two entries share a turn the earlier one wins;
            // with no match it gives null.
            var result = tutorials.Find(t => t.turn == turn);
            return result != null ? result.prefab : null;
        }
    }
}
