/*
 * Clickable field that notifies registered Action<IField> listeners; listeners can be added and
 * removed.
 */
using System;

public interface IClickableField : IClickable
{
    void AddListner(Action<IField> onClick);

    void RemoveListner(Action<IField> toRemove);

}
