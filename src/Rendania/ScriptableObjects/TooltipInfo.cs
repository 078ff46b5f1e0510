/*
 * Editor-created asset pairing tooltip text with a ToolTip prefab, a position offset and a trigger
 * time.
 */
using Rendania.View;
using UnityEngine;

namespace Rendania.ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/ToolTip")]
    public class ToolTipInfo : ScriptableObject
    {
        public string text;
        public ToolTip prefab;
        public Vector2 positionOffset;
        public float triggerTime = 1.5f;
    }
}
