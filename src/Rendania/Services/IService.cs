/*
 * Base contract for every service: Load with a completion callback, a Loaded flag, registration of
 * init callbacks, and hooks for map ready, game start, game end, scene change and destroy.
 */
using System;

namespace Rendania.Services
{
    public interface IService
    {
        bool Loaded { get; }

        void Load(Action callback);

        void AddInitCallback(Action action);

        void RemoveInitCallback(Action action);

        void OnMapReady();

        void OnGameStart();

        void OnGameEnd();

        void OnSceneChange();

        void OnDestroy();
    }   
}
