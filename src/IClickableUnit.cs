/*
 * Clickable unit variant whose registered listeners receive the clicked IUnit.
 */
using System;

public interface IClickableUnit : IClickable
{
    void AddListner(Action<IUnit> onClick);

    void RemoveListner(Action<IUnit> onClick);
}
