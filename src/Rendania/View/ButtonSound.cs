/*
 * Adds the shared button click sound as a listener on the given button once, when the component
 * starts.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class ButtonSound : HexMB
    {
        public Button     button;

        public void        Start()
        {
            button.onClick.AddListener(SoundsManager.PlayButtonSound);
        }
    }
}
