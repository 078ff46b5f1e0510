/*
 * A Button that also counts as not interactable while blocked is true, whatever its interactable
 * flag says.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class HexButton : Button
    {
        public bool blocked = false;

        public override bool IsInteractable()
        {
            return base.IsInteractable() && !blocked;
        }
    }
}
