/*
 * A game-on flag plus the new-turn display and camera moves, both of which finish through an
 * onComplete callback.
 */
using System;
using UnityEngine;

namespace Rendania.Services
{
    public interface IGamePlayService : IService
    {
        bool IsGameOn { get; }

        void ShowNewTurn(Faction prev, Faction current, Action onComplete);
        
        void MoveCameraToPlaneVector(Vector3 position, Action onComplete);
    }   
}
