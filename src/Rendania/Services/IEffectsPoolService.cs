/*
 * Shows effects by type under a parent transform, optionally with a direction and with parenting.
 * HideEffect takes the IVisualEffect instance, and permanent effects have their own call.
 */
using UnityEngine;

namespace Rendania.Services
{
    public interface IEffectsPoolService : IService
    {
        void ShowEffect(EffectType type, Transform parent, bool shouldParent = false);

        void ShowEffect(EffectType type, Transform parent, Vector3 direction, bool shouldParent = false);

        void HideEffect(IVisualEffect unitEffect);
        
        void ShowPermanentEffect(EffectType type, Transform parent);
    }
}
