using Rendania.Model.Direction;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View {
    /// <summary>
    /// Speaker dialogue popup that holds an input lock while it is shown and hands it back when it
    /// hides.
    /// </summary>
    public class DirectoryPopup : HexMB {
        public Image speaker;
        public TextMeshProUGUI nameText;
        public TextMeshProUGUI contentText;
        public Button button;
        public Animator animator;
        private string id;
        private InputLock inputLock;

        /// <summary>
        /// The false flag is passed through to AddButtonEvent for the close button.
        /// </summary>
        private void Start() => AddButtonEvent(button, Hide, false);

        public void Show(string id, string text, string speakerName, Sprite speakerSprite, InputLock inputLock) {
            this.id      = id;
            this.inputLock = inputLock;
            contentText.text = text;
            nameText.text    = speakerName;
            speaker.sprite   = speakerSprite;
            animator.SetTrigger("Show");
        }

        /// <summary>
        /// A null lock means no Show since the last Hide, so Hide does nothing; this keeps the lock
        /// from being released or PopupClosed sent twice, or before any show.
        /// </summary>
        public void Hide() {
            if (inputLock == null)
                return;

            inputLock.Release();
            inputLock = null;
            animator.SetTrigger("Hide");
            // Reports the closed id so the popup service can go on to its next step.
            Controller.Services.DirectoryPopupService.PopupClosed(id);
        }
    }
}
