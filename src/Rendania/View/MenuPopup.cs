/*
 * Popup whose only behaviour is a close button, bound in Awake to the base Close.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View {
    [Prefab("Prefabs/Popups/MenuPopup")]
    public class MenuPopup : Popup {
        public Button closeButton;

        private void Awake() => SetupButtons();

        private void SetupButtons() => AddButtonEvent(closeButton, Close);
    }
}
