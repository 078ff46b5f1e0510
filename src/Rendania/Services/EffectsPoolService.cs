/*
 * Reuses visual effect objects by type. ShowEffect takes a free pooled effect of the type if there
 * is one, otherwise it loads a new one through the prefabs service, then positions, rotates and
 * shows it. HideEffect returns an effect to the pool. At game end every child of the effects
 * parent is destroyed and the pool is emptied. Permanent effects are parented to a given transform
 * and are not pooled.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services
{
    public class EffectsPoolService : Service, IEffectsPoolService
    {
        public readonly Dictionary<EffectType, List<IVisualEffect>> pool = new Dictionary<EffectType, List<IVisualEffect>>(new EffectTypeComparer());
        private readonly Transform effectsParent;

        public EffectsPoolService(Transform effectsParent)
        {
            this.effectsParent = effectsParent;
        }

        public void ShowEffect(EffectType type, Transform transform, bool shouldParent = false)
        {
            ShowEffect(type, transform, Vector3.zero, shouldParent);
        }

        public void ShowEffect(EffectType type, Transform transform, Vector3 rotation, bool shouldParent = false)
        {
            IVisualEffect effect;
            // A reused effect keeps whatever parent it was created with, so shouldParent matters
            // only when a new effect is loaded.
            if (pool.ContainsKey(type) && pool[type].Count > 0)
            {
                effect = pool[type][0];
                pool[type].Remove(effect);
            }
            else
            {
                effect = CreateNewEffect(type, transform, shouldParent);
            }

            // The position is copied from the given transform, and the rotation is Euler angles in
            // degrees, zero in the shorter overload.
            effect.transform.position = transform.position;
            effect.transform.rotation = Quaternion.Euler(rotation);
            effect.Show();
        }

        private IVisualEffect CreateNewEffect(EffectType type, Transform transform, bool shouldParent = false)
        {
            Transform actualParent = shouldParent ? transform : effectsParent;
            return Services.PrefabsService.LoadEffect(actualParent, type);
        }

        public void HideEffect(IVisualEffect effect)
        {
            if (!pool.ContainsKey(effect.Type))
            {
                pool[effect.Type] = new List<IVisualEffect>();
            }
            // Nothing checks for duplicates, so hiding the same effect twice lists it twice.
            pool[effect.Type].Add(effect);
        }

        public override void OnGameEnd()
        {
            // Children are walked from last to first, so the indices stay valid even if each
            // destroy removes its child at once.
            for (int i = effectsParent.childCount - 1; i >= 0; i--)
            {
                Destroyer.Destroy(effectsParent.GetChild(i).gameObject);
            }
            // Effects parented elsewhere are not destroyed here, but their pool entries are
            // dropped as well.
            pool.Clear();
        }

        public void ShowPermanentEffect(EffectType type, Transform parent)
        {
            // The effect is created but not positioned or shown by this method, and it is not
            // tracked in the pool.
            CreateNewEffect(type, parent, true);
        }
    }
}

/// <summary>
/// Compares effect types by value and hashes them by their integer value.
/// </summary>
public struct EffectTypeComparer : IEqualityComparer<EffectType>
{
    public bool Equals(EffectType x, EffectType y)
    {
        return x == y;
    }

    public int GetHashCode(EffectType obj)
    {
        return (int)obj;
    }
}
