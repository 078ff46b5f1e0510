/*
 * Routes pointer clicks on a unit: the base click handling runs only for units of the faction
 * whose turn it is, while registered listeners hear every click on the unit.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using System;
using Rendania.Model;
using Rendania.View;

public class ClickableUnit : Clickable, IClickableUnit {
    private Action<IUnit> onClick;

    /// <summary>
    /// Looks the component up again on every access.
    /// </summary>
    private IUnit Unit => GetComponent<Unit>();

    public override void OnPointerClicked(PointerEventData eventData) {
        if (Unit.FactionMember.Faction == TurnService.Current)
            base.OnPointerClicked(eventData);
        onClick?.Invoke(Unit);
    }

    public override void Pick() => Controller.Services.SelectorService.UnitClicked(Unit);

    /// <summary>
    /// Units of AI-controlled factions stay unhighlighted unless force is set.
    /// </summary>
    public override void Highlight(bool force = false) {
        if (NotAI() || force)
            base.Highlight();
    }

    private bool NotAI() => !FactionService.AIControlled(Unit.FactionMember.Faction);

    public void AddListner(Action<IUnit> onClick) => this.onClick += onClick;

    public void RemoveListner(Action<IUnit> onClick) => this.onClick -= onClick;
}
