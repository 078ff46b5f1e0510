/*
 * Forwards the game lifecycle to the map's game manager, keeps IsGameOn, and moves the camera
 * between turns. IsGameOn becomes true only after the manager's start hook runs, and false before
 * its end hook runs, so events raised inside those hooks find the game off.
 */
using Rendania.Controller;
using System;
using UnityEngine;

namespace Rendania.Services
{
    public class GamePlayService : Service, IGamePlayService
    {
        public GamePlayService()
        {
        }

        public bool IsGameOn { get; private set; }

        /// <summary>
        /// Resolved from the current map model on every access.
        /// </summary>
        private IGameManager GameManager => Services.MapService.Model.GameManager;
        private ICameraManager CameraManager => Controller.CameraManager;

        public override void OnMapReady()
        {
            GameManager.OnMapReady();
        }

        public override void OnGameStart()
        {
            GameManager.OnGameStart();
            IsGameOn = true;
        }

        public override void OnGameEnd()
        {
            IsGameOn = false;
            GameManager.OnGameEnd();
            CameraManager.ForceStop();
        }

        private void ShowInfoBanner(int pickingPlayer = 1)
        {
            // Hot-seat games use text that includes the picking player's number; single-player
            // uses the plain text.
            string text = !Services.GamePlaySettingsService.MultiPlayer ? Services.TextsService.GetText(Texts.InfoBanner_Single_PickCapital) : Services.TextsService.GetText(Texts.InfoBanner_HotSeat_PickCapital_1, pickingPlayer.ToString());
            Services.Controller.GameCanvas.infoBanner.Show(text, -1f);
        }

        public void ShowNewTurn(Faction prev, Faction current, Action onComplete)
        {
            // The camera position is saved only for an outgoing human player. Faction.None means
            // there was no previous turn.
            if (prev != Faction.None && !Services.FactionService.AIControlled(prev))
            {
                CameraManager.SaveLastPositionFor(prev);
            }

            if (!Services.FactionService.AIControlled(current))
            {
                // For a human, onComplete runs after the zoom. For an AI, it runs at once.
                CameraManager.ZoomIn(current, onComplete);
                return;
            }

            onComplete();

        }

        public void MoveCameraToPlaneVector(Vector3 position, Action onComplete)
        {
            CameraManager.ZoomIn(position, onComplete);
        }
    }
}
