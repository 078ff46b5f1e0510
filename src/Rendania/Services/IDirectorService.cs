/*
 * Receives gameplay events that map triggers react to, and lets a trigger be unregistered under
 * its type.
 */
using Rendania.Model.Direction;

namespace Rendania.Services
{
    public interface IDirectorService : IService
    {
        void FieldTaken();
        
        void PopupClosed();
        
        void UnitKilled();

        void UnitsCountChanged();

        void Unregister(MapTriggerType type, MapTriggerModel trigger);
    }
}
