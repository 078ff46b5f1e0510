/*
 * Shows a tutorial popup at the start of a human player's turn in single-player games while the
 * tutorial is enabled. It subscribes to TurnService.OnNextTurn for the length of a game. On each
 * turn it instantiates the settings' tutorial for the current turn count, if there is one, under
 * the game canvas.
 */
using System;
using Rendania.Model;
using Rendania.View;
using UniRx;
using UnityEngine;

namespace Rendania.Services
{
    public class TutorialsService : Service, ITutorialsService
    {
        /// <summary>
        /// Kept in the prefs, so the settings popup's toggle holds across runs.
        /// </summary>
        public bool TutorialEnabled
        {
            get => Services.PrefsService.GetBool(Prefs.TutorialEnabled);
            set => Services.PrefsService.SetBool(Prefs.TutorialEnabled, value);
        }

        public override void OnGameStart()
        {
            // Must be paired with the removal in OnGameEnd, or a later game would add a second
            // handler and show each tutorial twice.
            Services.TurnService.OnNextTurn += NewTurn;
        }

        public override void OnGameEnd()
        {
            Services.TurnService.OnNextTurn -= NewTurn;
        }

        private void NewTurn()
        {
            if (!Services.GamePlayService.IsGameOn || !TutorialEnabled || Services.FactionService.IsCurrentAI() || Services.GamePlaySettingsService.MultiPlayer)
            {
                return;
            }

            // Keyed by TurnService's round counter; null means this round has no tutorial.
            var tutorial = Settings.GetTutorialFor(Services.TurnService.TurnCount);

            if (tutorial != null)
            {
                UnityEngine.Object.Instantiate(tutorial, Controller.GameCanvas.transform);
            }
        }
    }
}
