/*
 * Lets the player choose races and difficulty before a game, in single or hot-seat mode. OnEnable
 * picks the middle panel from the multiplayer flag and sets up that panel and both pickers, which
 * report choices back through RacePicked, DifficultyPicked and HardcoreChanged. Play writes the
 * chosen races and difficulty into the game settings and starts the game.
 */
using System.Collections.Generic;
using Rendania.Services;
using TMPro;
using UnityEngine.UI;


namespace Rendania.View
{
    [Prefab("Prefabs/Screens/PickScreen")]
    public class PickScreen : ScreenController
    {
        public TextMeshProUGUI      playButtonText;
        public PlayButton           playButton;
        public Button               backButton;

        public RacePicker           racePicker;
        public DifficultyPicker     difficultyPicker;

        public MiddlePannelSingle   middlePannelSingle;
        public MiddlePannelHotSeat  middlePannelHotSeat;

        private MiddlePannel        middlePannel;

        public void                 OnEnable()
        {
            // The middle panel is chosen and set up before the race picker. The race picker's
            // setup picks a default race and calls RacePicked, which forwards to the middle panel.
            middlePannel = GetMiddlePannel();
            middlePannel.Setup(this);
            racePicker.Setup(this);
            difficultyPicker.Setup(this);

            RefreshButtonListner(backButton, Back);
            RefreshButtonListner(playButton.button, Play);
        }

        private MiddlePannel        GetMiddlePannel()
        {
            if (GamePlaySettingsService.MultiPlayer)
            {
                middlePannelSingle.SetActive(false);
                middlePannelHotSeat.SetActive(true);
                return middlePannelHotSeat;
            }
            else
            {
                middlePannelHotSeat.SetActive(false);
                middlePannelSingle.SetActive(true);
                // Only single mode enables the play button here.
                playButton.Enable();
                return middlePannelSingle;
            }
        }

        public void                 RacePicked(Race race)
        {
            middlePannel.RacePicked(race);
        }

        public void                 DifficultyPicked(Difficulty difficulty)
        {
            playButton.DifficultyPicked(difficulty);
        }

        public void                 HardcoreChanged(bool isEnabled)
        {
            playButton.HardcoreChanged(isEnabled);
        }

        private void                Back()
        {
            screensManger.ShowMenu();
        }

        private void                Play()
        {
            List<Race>      playersRaces = middlePannel.GetRaces();

            // Example: three hot-seat races give HumanPlayers 3, with races set for indexes 0, 1
            // and 2; single mode gives one player at index 0.
            GamePlaySettingsService.HumanPlayers = playersRaces.Count; 
            GamePlaySettingsService.Difficulty = difficultyPicker.GetPickedDifficulty();

            for (int i = 0; i < playersRaces.Count; i++)
                GamePlaySettingsService.SetRaceFor(i, playersRaces[i]);

            Controller.ShowGame();
        }
    }
}
