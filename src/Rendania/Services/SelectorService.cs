/*
 * Handles a player's unit selection and move orders. A click on a unit picks it, highlights it and
 * unhighlights the other unused units. A second click on it unpicks it, while a click on another
 * unit or a field tries to move the picked unit there and then unpicks. While a move runs, locked
 * blocks new picks until the move's callback clears it. On each new turn the current faction's
 * unused units are highlighted and any pick is dropped.
 */
using Rendania.Controller;

namespace Rendania.Services
{
    public class SelectorService : Service, ISelectorService
    {
        public IUnit pickedUnit = null;

        private bool locked = false;

        public SelectorService()
        {
        }

        public override void OnGameStart()
        {
            // Subscribed in this order, so highlights are refreshed before the pick is dropped.
            Services.TurnService.OnNextTurn += ShowAviableUnits;
            Services.TurnService.OnNextTurn += UnpickUnit;
        }

        public override void OnGameEnd()
        {
            pickedUnit = null;
            locked = false;
            Services.TurnService.OnNextTurn -= ShowAviableUnits;
            Services.TurnService.OnNextTurn -= UnpickUnit;
        }

        public void FieldClicked(IField field)
        {
            Log.Info("CLICKED: " + field);
            if (pickedUnit == null)
                return;

            if (CanMoveTo(pickedUnit, field))
            {
                Log.Info("MOVE TO: " + field);
                // Set before MoveTo so the lock is in place for the whole move. The callback
                // releases it.
                locked = true;
                pickedUnit.MoveTo(field, () =>
                {
                    locked = false;
                });
            }

            Log.Info("UNPICK AFTER: " + field);
            // Runs whether or not the move was allowed. After a move starts it runs while locked
            // is true, so the moving unit stays unhighlighted.
            UnpickUnit();
        }

        public void UnpickUnit()
        {
            if (pickedUnit != null)
            {
                pickedUnit.Clickable.UnHighlight();
                pickedUnit.UnitUnpicked();
                ShowAviableUnits();
                // Cleared last, because ShowAviableUnits still needs pickedUnit.
                pickedUnit = null;
            }
        }

        public void UnitClicked(IUnit unit)
        {
            Log.Info("CLICKED: " + unit);
            // Unit clicks are ignored during a move. Field clicks do nothing then as well, since
            // no unit is picked.
            if (locked)
                return;

            if (pickedUnit == null)
            {
                Log.Info("PICKED: " + unit);
                pickedUnit = unit;
                pickedUnit.Clickable.Highlight(false);
                pickedUnit.UnitPicked();
                HideAviableUnits();
                return;
            }

            if (pickedUnit == unit)
            {
                Log.Info("UNPICK: " + unit);
                UnpickUnit();
                return;
            }

            // Clicking another unit counts as clicking its field.
            FieldClicked(unit.Field);
        }

        private bool CanMoveTo(IUnit unit, IField field)
        {
            // Choosing the unit's own field counts as defending and is always allowed.
            if (unit.Field == field)
            {
                Log.Info("CAN MOVE TO: DEFEND " + field);
                return true;
            }

            var canReach = Services.PathFindingService.InRange(Services.MapService.Map, unit.Field, field, unit.Reach);
            var notOccupied = Services.UnitsService.CanMoveTo(unit, field);

            Log.Info("CAN REACH: " + canReach + " && NOT FULL: " + notOccupied);
            return canReach && notOccupied;
        }

        public void ShowAviableUnits()
        {
            var aviableUnits = Services.UnitsService.GetAllUnusedUnits(Services.TurnService.Current);
            if (locked)
                aviableUnits.Remove(pickedUnit);

            aviableUnits.ForEach(u =>
            {
                u.Clickable.Highlight(false);
            });
        }

        public void HideAviableUnits()
        {
            var aviableUnits = Services.UnitsService.GetAllUnusedUnits(Services.TurnService.Current);
            // The picked unit keeps its highlight while the others lose theirs.
            aviableUnits.Remove(pickedUnit);

            aviableUnits.ForEach(u =>
            {
                u.Clickable.UnHighlight();
            });
        }
    }
}
