/*
 * Runs the Veles power as a one-shot selection. ManagePower clears the current unit pick, hooks
 * click listeners on every map field and on the current faction's units, and highlights that
 * faction's towns. The first click, or the start of a new turn, removes every listener and
 * restores the highlights. Clicking a town the current faction owns applies the city growth bonus
 * and reports success through onComplete; any other choice reports failure.
 */
using System;
using Rendania.Services;

public class VelesPowerManager
{
    private readonly IServices services;
    private readonly Action<bool> onComplete;
    /// <summary>The faction that opened the selection; its units hold the listeners.</summary>
    private Faction faction;

    public VelesPowerManager(IServices services, Action<bool> onComplete)
    {
        this.services = services;
        this.onComplete = onComplete;
    }

    public void ManagePower()
    {
        services.SelectorService.UnpickUnit();
        services.SelectorService.HideAviableUnits();
        AddListners();
        HighlightFriendlyCities();
    }

    private void AddListners()
    {
        services.MapService.Map.fields.ForEach(f => f.Clickable.AddListner(OnFieldClicked));
        // Recorded here so RemoveListners later reaches the same faction's units even after the
        // turn has changed.
        faction = services.TurnService.Current;
        services.UnitsService.GetAllUnits(faction).ForEach(u => u.Clickable.AddListner(OnFriendlyUnitClicked));
        // A turn change cancels the selection through OnNewTurn.
        services.TurnService.OnNextTurn += OnNewTurn;
    }

    private void HighlightFriendlyCities()
    {
        services.CitiesService.Towns.FindAll(c => c.FactionMember.Faction == services.TurnService.Current).ForEach(c => c.Clickable.Highlight());
    }

    private void UnhighlightFriendlyCities()
    {
        services.CitiesService.Towns.FindAll(c => c.FactionMember.Faction == faction).ForEach(c => c.Clickable.UnHighlight());
    }

    private void OnFieldClicked(IField field)
    {
        // Listeners are removed first, so the first click ends the selection and later clicks are
        // not handled.
        RemoveListners();
        RestorePreviousHighlight();

        // A town owned by another faction, or any field that is not a town, cancels the power.
        if (field.IsTown() && field.FactionMember.Faction == services.TurnService.Current)
        {
            UsePower(field);
        }
        else
        {
            onComplete(false);
        }
    }

    private void OnFriendlyUnitClicked(IUnit unit)
    {
        // A friendly unit stands on a field, so its click is handled as a click on that field.
        OnFieldClicked(unit.Field);
        services.SelectorService.UnpickUnit();
    }

    private void OnNewTurn()
    {
        // TurnService.Current may already be the next faction; the listeners and highlights are
        // those of the faction that opened the selection.
        RemoveListners();
        RestorePreviousHighlight();
        onComplete(false);
    }

    private void RemoveListners()
    {
        services.MapService.Map.fields.ForEach(f => f.Clickable.RemoveListner(OnFieldClicked));
        services.UnitsService.GetAllUnits(faction).ForEach(u => u.Clickable.RemoveListner(OnFriendlyUnitClicked));
        services.TurnService.OnNextTurn -= OnNewTurn;
    }

    private void RestorePreviousHighlight()
    {
        UnhighlightFriendlyCities();
        services.SelectorService.ShowAviableUnits();
    }

    /// <summary>
    /// Public, so it can apply the power to a given city field directly without the selection; the
    /// field's object needs an ICity component.
    /// </summary>
    public void UsePower(IField cityField)
    {
        cityField.GameObject.GetComponent<ICity>().ChengeUnitsIncrease(services.MapModelService.VelesPowerCityGrowth);
        services.Controller.SoundsManager.PlaySoundEffect(services.Controller.SoundReferences.SkillRest);
        ShowGoldCity(cityField);
        onComplete(true);
    }

    private void ShowGoldCity(IField field)
    {
        services.EffectsPoolService.ShowEffect(EffectType.VelesPower, field.Transform);
    }
}
