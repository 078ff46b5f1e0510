/*
 * Game manager where human players pick their capitals before play starts. When the map is ready
 * it registers actors, zooms the camera out with a pick prompt as the callback, and attaches a
 * FactionPicker to every capital. Each pick marks that faction as human and gives it a race based
 * on pick order. Once the pick count reaches the number of human players, the pickers are removed,
 * AI factions get races and the game is started.
 */
using System;
using System.Collections.Generic;
using Rendania.Services;
using Rendania.View;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Rendania.Controller
{
    [CreateAssetMenu(menuName = "Hex/Controller/Independent Game Manager")]
    public class IndependentGameManager : GameManager
    {
        public override void OnMapReady()
        {
            SetUpActors();
            // The first prompt is the callback passed to ZoomOut, so it is tied to the zoom rather
            // than shown at once.
            Controller.CameraManager.ZoomOut(ShowInfoBanner);
            Controller.CameraManager.ResetState();
            PrepareFactionPick();
        }

        public override void OnGameStart()
        {
        }

        public override void OnGameEnd()
        {
        }

        private void ShowInfoBanner() => ShowInfoBanner(1);

        private void ShowInfoBanner(int pickingPlayer)
        {
            // Hot-seat games put the picking player's number into the text; single-player games
            // use a fixed prompt.
            string text = Services.GamePlaySettingsService.MultiPlayer
                               ? Services.TextsService.GetText(Texts.InfoBanner_HotSeat_PickCapital_1, pickingPlayer.ToString())
                               : Services.TextsService.GetText(Texts.InfoBanner_Single_PickCapital);

            Services.Controller.GameCanvas.infoBanner.Show(text);
        }

        private void PrepareFactionPick()
        {
            foreach (IField capital in Services.CitiesService.Capitals)
            {
                var factionPicker = capital.GameObject.AddComponent<FactionPicker>();
                factionPicker.SetUp(FactionPickerClicked);
            }
        }

        private void FactionPickerClicked(Faction faction, IField field)
        {
            // The clicked faction is marked as human before its race is assigned.
            Services.FactionService.SetAs(faction, true);
            FactionPicked(faction);
        }

        public void FactionPicked(Faction faction)
        {
            // pickedNumber counts the capitals whose picker has its picked flag set. With two
            // human players, the first pick gives 1: race index 0 and a prompt for player 2. The
            // second pick gives 2: race index 1, and picking ends.
            List<FactionPicker> pickers =
                Services.CitiesService.Capitals.ConvertAll(c => c.GameObject.GetComponent<FactionPicker>());
            int pickedNumber = pickers.FindAll(p => p.picked).Count;

            Race race = Services.GamePlaySettingsService.GetRaceFor(pickedNumber - 1);
            Services.RacesService.SetRace(faction, race);

            // Picking ends only on an exact match with the human player count.
            if (pickedNumber == Services.GamePlaySettingsService.HumanPlayers)
            {
                FactionPickingFinished(pickers);
            }
            else
            {
                ShowInfoBanner(pickedNumber + 1);
            }
        }

        private void FactionPickingFinished(List<FactionPicker> factionPickers)
        {
            foreach (FactionPicker factionPicker in factionPickers)
                factionPicker.CleanStateAndDestroy();

            // AI races are set after every picker is cleaned up and before the start is scheduled.
            SetAIsRace();

            StartGame();

            // The banner is hidden right after scheduling, while the start itself still waits for
            // its delay.
            Controller.GameCanvas.infoBanner.Hide();
        }

        private void SetAIsRace()
        {
            foreach (Faction faction in Services.FactionService.ActiveFactions)
            {
                if (Services.FactionService.AIControlled(faction))
                {
                    // Neutral keeps the neutral race; every other AI-controlled active faction
                    // gets a random race.
                    Services.RacesService.SetRace(faction, faction == Faction.Neutral ? Race.Neutral : GetRandomRace());
                }
            }
        }

        /// <summary>
        /// The integer Random.Range excludes its upper bound, so results run from 1 to Length − 2.
        /// With five Race values that gives 1, 2 or 3, never index 0 or the last value.
        /// </summary>
        private Race GetRandomRace() => (Race)Random.Range(1, Enum.GetValues(typeof(Race)).Length - 1);
    }

}
