/*
 * Loads units from a setup command, race and optional prefab, and unloads them.
 */
using UnityEngine;

namespace Rendania.Services {
    public interface IUnitsPoolService : IService
    {
        void LoadUnit(UnitSetupCommand command, Race race, Unit customPrefab = null);
        void UnloadUnit(IUnit unit);
    }
}
