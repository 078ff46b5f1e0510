/*
 * Creates units by race and effects by type under a given parent transform.
 */
using Rendania.ScriptableObjects;
using UnityEngine;
using UnityEngine.Events;

namespace Rendania.Services
{
    public interface IPrefabsService : IService
    {
        IUnit LoadUnit(Transform parent, Race race);
        
        IVisualEffect LoadEffect(Transform parent, EffectType type);
    }
}
