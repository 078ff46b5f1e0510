/*
 * Handles unit and field clicks, shows or hides units, and unpicks the picked unit.
 */
namespace Rendania.Services
{
    public interface ISelectorService : IService
    {
        void UnitClicked(IUnit unit);

        void FieldClicked(IField field);

        void ShowAviableUnits();

        void HideAviableUnits();

        void UnpickUnit();
    }   
}
