/*
 * Registers this object's transform as the parent for tooltips when it starts.
 */
using UnityEngine;

namespace Rendania.View {
    public class CanvasSpaceToolTipsParent : HexMB {
        public void Start() => ToolTipsService.ToolTipsParent = transform;
    }
}
