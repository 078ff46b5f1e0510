using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// Makes new units and effects from the prefabs in the assets references.
    /// </summary>
    public class PrefabsService : Service, IPrefabsService
    {
        public IUnit LoadUnit(Transform parent, Race race)
        {
            return Object.Instantiate(Controller.AssetsReferences.GetUnitPrefab(race), parent);
        }

        public IVisualEffect LoadEffect(Transform parent, EffectType type)
        {
            return Object.Instantiate(Controller.AssetsReferences.GetEffectPrefab(type), parent).GetComponent<IVisualEffect>();
        }
    }
}
