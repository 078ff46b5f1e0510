/*
 * Nick entry panel: saving stores the typed nick and hides the panel, while empty input is
 * ignored.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups {
    public class NickPicker : HexMB {
        public TMP_InputField inputField;
        public Button         saveButton;

        public void Start() => AddButtonEvent(saveButton, TrySave, false);

        public void TrySave() {
            if (!IsValid(inputField.text))
                return;

            PlayerStateService.SetNewNick(inputField.text);
            SetActive(false);
        }

        /// <summary>
        /// Only null or empty counts as invalid, so whitespace passes.
        /// </summary>
        private bool IsValid(string input) => !string.IsNullOrEmpty(input);
    }
}
