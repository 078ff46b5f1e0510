/*
 * One choice of player count; picking it plays its animation and tells the picker, which unpicks
 * the previous choice.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class PlayersNumberSlot : HexMB
    {
        public Animator     animator;
        public Button       button;
        public int          number;

        private bool        picked;
        private PlayersNumberPicker     picker;

        public void     Setup(PlayersNumberPicker picker)
        {
            this.picker = picker;
            RefreshButtonListner(button, Pick);
        }

        public void     Pick()
        {
            // Clicking the slot that is already picked does nothing, so the panel is not told
            // about an unchanged number. Setup must have run, since the picker is used below.
            if (picked)
                return;

            picked = true;
            animator.ResetTrigger("Unpicked");
            animator.SetTrigger("Picked");

            picker.NumberPicked(this);
        }

        public void     Unpick()
        {
            picked = false;
            animator.ResetTrigger("Picked");
            animator.SetTrigger("Unpicked");
        }
    }
}
