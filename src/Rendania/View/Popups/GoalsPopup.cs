/*
 * Goals panel. Show keeps the id and input lock, fills the slots, plays the Show animation and may
 * start an auto-hide timer. Hide, from the button or the timer, releases the lock, plays Hide and
 * reports the id to DirectoryPopupService.
 */
using System;
using Rendania.Model.Direction;
using Rendania.View.Popups.Goals;
using UniRx;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups {
    public class GoalsPopup : HexMB {
        public Button     button;
        public Animator   animator;
        public GameObject content;
        public GoalSlot[] slots;
        private string     id;
        private InputLock  inputLock;
        private IDisposable hideObserver;

        private void Start() => AddButtonEvent(button, Hide, false);

        public void Show(string id, float hideAfter, GoalModel[] goals, InputLock inputLock) {
            this.id      = id;
            this.inputLock = inputLock;
            content.SetActive(true);
            SetUpSlots(goals);
            SetUpAnimator();
            SetUpHide(hideAfter);
        }

        /// <summary>
        /// Goals fill slots in order and leftover slots are hidden; for example, 3 goals in 5 slots
        /// shows slots 0 to 2 and hides 3 and 4. goals.Length must not exceed slots.Length.
        /// </summary>
        private void SetUpSlots(GoalModel[] goals) {
            for (int i = 0; i < goals.Length; i++) { slots[i].SetUp(goals[i]); }

            for (int i = goals.Length; i < slots.Length; i++) { slots[i].SetActive(false); }
        }

        private void SetUpAnimator() { animator.SetTrigger("Show"); }

        /// <summary>
        /// Without a Show since the last Hide there is no lock, so Hide returns early; the timer is
        /// disposed so a later Hide from it cannot fire again.
        /// </summary>
        public void Hide() {
            if (inputLock == null)
                return;

            inputLock.Release();
            inputLock = null;
            animator.SetTrigger("Hide");

            if (hideObserver != null) { hideObserver.Dispose(); }

            Controller.Services.DirectoryPopupService.PopupClosed(id);
        }

        public void SetUpHide(float hideAfter) {
            // A new Show cancels the previous countdown. A hideAfter of zero or less leaves the
            // popup open until the button is pressed.
            if (hideObserver != null) { hideObserver.Dispose(); }

            if (hideAfter > 0) { hideObserver = RXService.Timer(hideAfter).Subscribe(l => Hide()); }
        }
    }
}
