/*
 * Keeps a unit's count and morale labels in step by polling the unit each frame and plays a popup
 * for each change. Update compares against the values saved the previous frame and only then
 * overwrites them, so the handlers still see the old value. OnDisable zeroes the saved values, and
 * a saved zero means the next change only refreshes the label, with no popup.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

public class UnitUIAnimator : HexMB, IUnitUIAnimator
{
    public Unit unit;
    public Animator animator;
    public TextMeshPro moraleAddText, moraleRemoveText, unitsAddText, unitsRemoveText, unitsText, moraleText;

    private int lastMorale = 0;
    private int lastCount = 0;
    
    private void Update()
    {
        if (unit.Count != lastCount)
        {
            CountChanged();
        }
        
        if (unit.Morale != lastMorale)
        {
            MoraleChanged();
        }
        
        // Saving these before the checks would make both comparisons equal and hide every change.
        lastCount = unit.Count;
        lastMorale = unit.Morale;
    }

    private void OnDisable()
    {
        lastMorale = 0;
        lastCount = 0;
    }

    private void CountChanged()
    {
        unitsText.text = unit.Count.ToString();
        
        // Zero means there is no previous reading, for example right after enabling: going from 0
        // to 12 shows 12 with no +12 popup.
        if (lastCount == 0)
            return;

        if (unit.Count > lastCount)
        {
            ShowAddingCount(unit.Count - lastCount);
        }
        else
        {
            // The change is negative here: going from 10 to 7 passes -3, which the label shows as
            // -3 units.
            ShowRemovingCount(unit.Count - lastCount);
        }
    }

    private void MoraleChanged()
    {
        moraleText.text = unit.Morale.ToString();
        
        if (lastMorale == 0)
            return;
        
        if (unit.Morale > lastMorale)
        {
            ShowAddingMorale(unit.Morale - lastMorale);
        }
        else
        {
            ShowRemovingMorale(unit.Morale - lastMorale);
        }
    }

    private void ShowAddingCount(int change)
    {
        unitsAddText.text = "+" + change + " units";
        animator.SetTrigger("UnitsAdd");
    }
    
    private void ShowAddingMorale(int change)
    {
        moraleAddText.text = "+" + change + " morale";
        animator.SetTrigger("MoraleAdd");
    }

    private void ShowRemovingCount(int change) 
    {
        unitsRemoveText.text = change + " units";
        animator.SetTrigger("UnitsRemove");
    }
    
    private void ShowRemovingMorale(int change)
    {
        moraleRemoveText.text = change + " morale";
        animator.SetTrigger("MoraleRemove");
    }
}
