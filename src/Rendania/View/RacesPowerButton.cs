/*
 * Drives the race power button for the current player's turn: it shows the power icon, the charge
 * count and the charge progress, and stays interactable only while a human player has charges.
 * Setup shows or hides the button depending on whether powers are enabled, refreshes it for the
 * current turn and subscribes to turn and charge events, and ClearState unsubscribes and resets
 * the lock. A click locks the button until the power manager reports back.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class RacesPowerButton : LockableMB
    {
        public Button button;
        public TextMeshProUGUI countText;
        public Animator animator;
        public Image powerIcon;
        public ProgressBar progressBar;
        private Faction lastUpdateFaction;
        private int displayedCharges;

        public void Setup()
        {
            SetActive(MapModelService.PowersEnabled);
            OnNewTurn();
            AddListners();
        }

        private void AddListners()
        {
            TurnService.OnNextTurn += OnNewTurn;
            RacesService.OnChargesChanged += OnChargesChanged;
            RefreshButtonListner(button, OnClick);
        }

        public void SetInteractable(bool enabled)
        {
            // Goes through the base class's lock mechanism, and ValidateLock turns the resulting
            // lock state into button.interactable.
            SwitchLock(this, !enabled);
        }

        protected override void ValidateLock()
        {
            button.interactable = !IsLocked();
        }

        private void OnClick()
        {
            SetInteractable(false);
            // The callback re-enables the button only if the power did not complete and the
            // current faction is not AI-controlled.
            RacesService.PowersManager.PowerButtonUsed(completed => SetInteractable(!completed && !FactionService.IsCurrentAI()));
        }

        private void OnNewTurn()
        {
            // Turn events that arrive while no game is running are ignored.
            if(!GamePlayService.IsGameOn)
                return;

            if(FactionService.IsCurrentAI())
                ShowAITurn();
            else
                ShowPlayerTurn();
        }

        private void ShowAITurn()
        {
            SetInteractable(false);
        }

        private void ShowPlayerTurn()
        {
            SetPowerIcon();
            UpdateChargesCounter(TurnService.Current);
            SetProgressToCurrentFaction();
        }

        private void SetProgressToCurrentFaction()
        {
            progressBar.JumpTo(RacesService.GetPowerChargeProgress(TurnService.Current));
        }

        private void SetPowerIcon()
        {
            powerIcon.sprite = AssetsReferences.GetPowerIconFor(RacesService.GetRace(TurnService.Current));
        }

        private void OnChargesChanged(Faction faction)
        {
            // Charge changes for AI factions never alter the display.
            if(FactionService.AIControlled(faction))
                return;

            UpdateChargesCounter(faction);
            UpdateChargesProgress(faction);
        }

        private void UpdateChargesCounter(Faction faction)
        {
            var charges = RacesService.GetPowerCharges(faction);
            // lastUpdateFaction is set before Animate so that its comparison uses the faction
            // being shown now.
            lastUpdateFaction = faction;
            Animate(charges);
            SetCounter(charges);
            SetInteractable(charges > 0);
        }

        public void ClearState()
        {
            TurnService.OnNextTurn -= OnNewTurn;
            RacesService.OnChargesChanged -= OnChargesChanged;
            ResetLock();
        }

        private void UpdateChargesProgress(Faction faction)
        {
            progressBar.AnimateTo(RacesService.GetPowerChargeProgress(faction));
        }

        private void Animate(int charges)
        {
            // ChargeUp fires only when the count rises for the faction whose turn it is, e.g. from
            // 1 to 2, and a count of zero closes the button through Open.
            if(lastUpdateFaction == TurnService.Current && displayedCharges < charges)
                animator.SetTrigger("ChargeUp");

            animator.SetBool("Open", charges > 0);
        }

        private void SetCounter(int charges)
        {
            displayedCharges = charges;
            countText.text = charges.ToString();
        }
    }
}
