/*
 * Shows speaker dialogue popups and goal popups, each identified by a string id and given an
 * InputLock. LastClosed and PopupClosed use the same ids.
 */
using Rendania.Model.Direction;
using UnityEngine;

namespace Rendania.Services
{
    public interface IDirectoryPopupService : IService
    {
        string LastClosed { get; }
        
        void PopupClosed(string id);

        void ShowDirectoryPopup(string id, string text, string speakerName, Sprite speakerSprite, InputLock inputLock);

        void ShowGoalsPopup(string id, float hideAfter, GoalModel[] goals, InputLock inputLock);
    }
}
