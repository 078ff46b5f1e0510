/*
 * One hot-seat player slot. Clicking it gives the slot the race currently picked on the panel if
 * it has none yet, then tells the panel it was picked. Setup clears the race to none, so the slot
 * is not Ready until a race is set.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class PlayerSlot : HexMB
    {
        public Animator     animator;
        public Button       button;
        public Image        icon;
        private Race        race;
        private MiddlePannelHotSeat pannel;

        public bool         Active { get; private set; }

        public void         Setup(MiddlePannelHotSeat pannel)
        {
            this.pannel = pannel;
            race = Race.None;
            Unpick();
            AdjustIcon();

            RefreshButtonListner(button, Pick);
        }

        public void         SetRace(Race race)
        {
            this.race = race;
            AdjustIcon();
        }

        public Race         GetRace()
        {
            return race;
        }

        private void        AdjustIcon()
        {
            icon.sprite = MenuGraphicReferences.Instance.GetIconFor(race);
        }

        public void         Enable()
        {
            Active = true;
            button.interactable = true;
            animator.SetTrigger("Enabled");
        }

        public void         Disable()
        {
            Active = false;
            button.interactable = false;
            animator.SetTrigger("Disabled");
        }

        public void         Pick()
        {
            // A slot that already has a race keeps it, so clicking it again only selects it again.
            if (race == Race.None) 
                SetRace(pannel.GetPickedRace());

            pannel.PlayerSlotPicked(this);
            animator.SetTrigger("Picked");
        }

        public void         Unpick()
        {
            // Only the animation changes; the race stays, so Ready still holds after unpicking.
            animator.SetTrigger("Unpicked");
        }

        public bool         Ready()
        {
            return race != Race.None;
        }
    }
}
