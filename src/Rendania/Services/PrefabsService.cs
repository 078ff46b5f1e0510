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
            var prefab = Controller.AssetsReferences.GetUnitPrefab(race);
            return Object.Instantiate(prefab, parent);
        }

        public IVisualEffect LoadEffect(Transform parent, EffectType type)
        {
            var prefab = Controller.AssetsReferences.GetEffectPrefab(type);
            return Object.Instantiate(prefab, parent).GetComponent<IVisualEffect>();
        }
    }
}
