/*
 * Handles clicks on a map tile: Click runs the base pick-and-cooldown logic, which reports the
 * tile to SelectorService, and then passes the same IField to every listener added through
 * AddListner.
 */
using System;

public class ClickableField : Clickable, IClickableField
{
    public override void Pick()
    {
        SelectorService.FieldClicked(GetComponent<IField>());
    }

    private Action<IField> onClick;

    public override void Click()
    {
        base.Click();

        if(onClick != null)
            onClick(GetComponent<IField>());
    }

    public void AddListner(Action<IField> onClick)
    {
        this.onClick += onClick;
    }

    public void RemoveListner(Action<IField> toRemove)
    {
        onClick -= toRemove;
    }
}
