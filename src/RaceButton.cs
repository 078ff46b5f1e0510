/*
 * Shows one race choice on the pick screen in one of three states, picked, unpicked or locked,
 * each driven by an animator trigger, and passes clicks to a callback with itself as the argument.
 * Locking makes the button unclickable and shows a reason, while picking or unpicking hides that
 * text and makes the button clickable again.
 */
using System;
using TMPro;
using UnityEngine;
using UnityEngine.UI;


public class RaceButton : HexMB
{
    public Race             race;
    public Button           button;
    public Animator         animator;
    public TextMeshProUGUI  priceText;
    public TextMeshProUGUI  lockedText;
    private enum State { Picked, Unpicked, Locked };

    public void             SetOnClick(Action<RaceButton> onClick)
    {
        // The lambda captures this, so the callback learns which button was clicked without the
        // caller keeping its own mapping.
        RefreshButtonListner(button, delegate ()
        {
            onClick(this);
        });
    }

    public void             Pick()
    {
        SetAnimator(State.Picked);
        SetupLockedText(false);
    }

    public void             UnPick()
    {
        SetAnimator(State.Unpicked);
        SetupLockedText(false);
    }

    public void             Lock()
    {
        SetAnimator(State.Locked);
        // When the map restricts races the fixed text is used; otherwise the empty string makes
        // SetupLockedText fall back to the race's progress description.
        SetupLockedText(true, MapModelService.RacesRestricted ? "Locked on this map" : string.Empty);
    }

    private void            SetupLockedText(bool active, string text = "")
    {
        button.interactable = !active;
        lockedText.gameObject.SetActive(active);

        if (active)
            lockedText.text = String.IsNullOrEmpty(text) ? PlayerStateService.GetProgressDescriptionFor(race) : text;
    }

    private void            SetAnimator(State state)
    {
        // The other two triggers are reset so that a trigger set earlier but not yet consumed
        // cannot fire a second transition after this one.
        switch (state)
        {
            case State.Picked:
                animator.SetTrigger("Picked");
                animator.ResetTrigger("Unpicked");
                animator.ResetTrigger("Locked");
                break;
            case State.Unpicked:
                animator.ResetTrigger("Picked");
                animator.SetTrigger("Unpicked");
                animator.ResetTrigger("Locked");
                break;
            case State.Locked:
                animator.ResetTrigger("Picked");
                animator.ResetTrigger("Unpicked");
                animator.SetTrigger("Locked");
                break;
        }
    }
}
