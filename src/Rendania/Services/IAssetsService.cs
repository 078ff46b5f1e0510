/*
 * A service that exposes the concrete SoundReferences asset rather than the ISoundReferences
 * interface.
 */
using Rendania.ScriptableObjects;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.TextCore;

namespace Rendania.Services
{
    public interface IAssetsService : IService
    {
        SoundReferences Sounds { get; }
    }
}
