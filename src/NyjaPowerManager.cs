/*
 * Runs the targeted Nyja power as a one-shot target choice. ManagePower clears the current
 * selection and subscribes a click handler to every map field and to each unit of the faction
 * whose turn it is. It also subscribes to the next-turn event, then highlights the enemy units.
 * The first field click, friendly-unit click or turn change unsubscribes all of them and restores
 * the highlighting. Only a click on a field holding an enemy reaches UsePower, which reports true;
 * every other path reports false to onComplete. UsePower can also be called directly, with no
 * listeners involved.
 */
using System;

public class NyjaPowerManager
{
    private readonly Rendania.Services.IServices services;
    private readonly Action<bool> onComplete;
    
    public NyjaPowerManager(Rendania.Services.IServices services, Action<bool> onComplete)
    {
        this.services = services;
        this.onComplete = onComplete;
    }

    /// <summary>
    /// Each of the three handlers below calls RemoveListners, so the instance stays subscribed
    /// until a click or a turn change arrives.
    /// </summary>
    public void ManagePower()
    {
        services.SelectorService.UnpickUnit();
        services.SelectorService.HideAviableUnits();
        AddListners();
        HighlightEnemyUnits();
    }

    private void AddListners()
    {
        services.MapService.Map.fields.ForEach(f => f.Clickable.AddListner(OnFieldClicked));
        services.UnitsService.GetAllUnits(services.TurnService.Current).ForEach(u => u.Clickable.AddListner(OnFriendlyUnitClicked));
        services.TurnService.OnNextTurn += OnNewTurn;
    }

    private void HighlightEnemyUnits()
    {
        services.UnitsService.GetAllEnemyUnitsFor(services.TurnService.Current).ForEach(u => u.Clickable.Highlight(true));
    }

    private void UnhighlightEnemyUnits()
    {
        services.UnitsService.GetAllEnemyUnitsFor(services.TurnService.Current).ForEach(u => u.Clickable.UnHighlight());
    }
    
    private void OnFieldClicked(IField field)
    {
        // Listeners come off before the status check, so the target choice ends whatever the
        // clicked field holds.
        RemoveListners();
        RestorePreviousHighlight();
        var status = services.UnitsService.GetFieldStatus(field, services.TurnService.Current);
        switch (status)
        {
            case FieldStatus.Enemy:
                UsePower(services.UnitsService.GetUnitAt(field));
                break;
            default:
                onComplete.Invoke(false);
                break;
        }
    }

    public void UsePower(IUnit unit)
    {
        unit.UnitAnimator.ShowNyjaPower();
        unit.KillUnits(services.MapModelService.NyjaPowerDamage);
        services.Controller.SoundsManager.PlaySoundEffect(services.Controller.SoundReferences.SkillNyja);
        onComplete.Invoke(true);
    }
    
    private void OnFriendlyUnitClicked(IUnit unit)
    {
        RemoveListners();
        RestorePreviousHighlight();
        onComplete.Invoke(false);
    }

    private void OnNewTurn()
    {
        RemoveListners();
        RestorePreviousHighlight();
        onComplete.Invoke(false);
    }
    
    private void RemoveListners()
    {
        services.MapService.Map.fields.ForEach(f => f.Clickable.RemoveListner(OnFieldClicked));
        services.UnitsService.GetAllUnits(services.TurnService.Current).ForEach(u => u.Clickable.RemoveListner(OnFriendlyUnitClicked));
        services.TurnService.OnNextTurn -= OnNewTurn;
    }

    private void RestorePreviousHighlight()
    {
        UnhighlightEnemyUnits();
        services.SelectorService.ShowAviableUnits();
    }
}
