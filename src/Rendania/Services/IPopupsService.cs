/*
 * Shows the results, game-menu and menu-settings popups, and is told when a Popup closes.
 */
using Rendania.Model;
using UnityEngine;
using UnityEngine.Events;

namespace Rendania.Services
{
    public interface IPopupsService :IService
    {
        void PopupClosed(Popup popup);

        void ShowGameResults(bool playerWon, Faction winner);

        void ShowGameMenu();

        void ShowMenuSettins();
    }
}
