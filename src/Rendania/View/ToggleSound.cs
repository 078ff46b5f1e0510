/*
 * Plays the shared button click sound each time the toggle changes value, whichever way it
 * changes.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class ToggleSound : HexMB
    {
        public Toggle   toggle;

        public void     Start()
        {
            toggle.onValueChanged.AddListener(PlaySound);
        }

        private void    PlaySound(bool value)
        {
            SoundsManager.PlayButtonSound();
        }
    }
}
