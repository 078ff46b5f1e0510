using System.Collections.Generic;
using Rendania.View;
using Rendania.View.Popups;
using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// Opens popups from their [Prefab] resources under the current scene's canvas. A popup kind
    /// that is already open is not opened twice.
    /// </summary>
    public class PopupsService : Service, IPopupsService
    {
        private readonly List<Popup> opened = new List<Popup>();

        public void PopupClosed(Popup popup)
        {
            opened.Remove(popup);
        }

        public void ShowGameResults(bool playerWon, Faction winner)
        {
            var popup = Show<GameResultsPopup>();
            if (popup != null)
                popup.Setup(playerWon, winner);
        }

        public void ShowGameMenu()
        {
            Show<GameMenuPopup>();
        }

        public void ShowMenuSettins()
        {
            Show<MenuPopup>();
        }

        private T Show<T>() where T : Popup
        {
            // Popups destroyed without Close (a scene change) are dropped here.
            opened.RemoveAll(p => p == null);
            if (opened.Exists(p => p is T))
                return null;

            var prefab = Resources.Load<GameObject>(PrefabAttribute.PrefabPath<T>());
            if (prefab == null)
            {
                Log.Error("No popup prefab for " + typeof(T).Name);
                return null;
            }

            var canvas = Object.FindObjectOfType<Canvas>();
            var instance = Object.Instantiate(prefab, canvas != null ? canvas.transform : null);
            var popup = instance.GetComponent<T>();
            opened.Add(popup);
            return popup;
        }
    }
}
