/*
 * Bridges the canvas's scripted popups and the director. It shows dialogue and goal popups, and
 * when one is closed it records the popup's id in LastClosed before letting DirectorService check
 * its PopupClosed triggers.
 */
using Rendania.Controller;
using Rendania.Model;
using Rendania.Model.Direction;
using UnityEngine;

namespace Rendania.Services
{
    public class DirectoryPopupService : Service, IDirectoryPopupService
    {
        public DirectoryPopupService()
        {
        }

        public string LastClosed { get; private set; }

        public override void OnGameEnd()
        {
            Controller.GameCanvas.directoryPopup.Hide();
        }

        public void ShowDirectoryPopup(string id, string text, string speakerName, Sprite speakerSprite, InputLock inputLock)
        {
            Controller.GameCanvas.directoryPopup.Show(id, text, speakerName, speakerSprite, inputLock);
        }

        public void ShowGoalsPopup(string id, float hideAfter, GoalModel[] goals, InputLock inputLock)
        {
            Controller.GameCanvas.goalsPopup.Show(id, hideAfter, goals, inputLock);
        }

        public void PopupClosed(string id)
        {
            // Set before the director is notified, so triggers that check LastClosed see this
            // popup's id.
            LastClosed = id;
            Services.DirectorService.PopupClosed();
        }
    }
}
