/*
 * Result handling for ranked maps. On a win, SetUp asks for a nick if none is stored and compares
 * this run's turn count with the stored personal best for the map. It then fills the score texts,
 * shows the send toggle only for a better score, and reports the finished map to RankingService. A
 * close click either hides the popup or posts the score while the sending panel is up; a post
 * happens only for a better score, with sending switched on and a nick present. On success the
 * popup hides, and on failure it shows an error panel with a retry button.
 */
using System;
using Rendania.Model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Popups.GameResult {
	public class RankedManager : GameResultManager {
		public GameObject        scoresPanel;
		public GameObject        errorPanel;
		public GameObject        sendingPanel;
		public TextMeshProUGUI   currentScore;
		public TextMeshProUGUI   personalBestScore;
		public NickPicker        nickPicker;
		public Toggle            sendToggle;
		public Button            retryButton;
		private bool             playerWon;
		private Action           hide;
		private RankedScoreState current;
		private RankedScoreState personalBest;

		public override void SetUp(bool playerWon, Faction winner, Action hide) {
			this.playerWon = playerWon;
			this.hide      = hide;

			// A loss sets up nothing else, so the panels and the toggle stay in their initial
			// state.
			if (!playerWon)
				return;

			CheckNick();
			SetupScores();
			SetupScoresTexts();
			SetUpSendToggle();
			RankingService.RankedMapFinished(GetCurrentScore());
		}

		private void SetUpSendToggle() {
			if (playerWon && current.BeterThen(personalBest)) { sendToggle.gameObject.SetActive(true); }
		}

		private void CheckNick() {
			if (PlayerStateService.HasNick())
				return;

			nickPicker.SetActive(true);
		}

		private void SetupScores() {
			current        = GetCurrenScoreState();
			personalBest = PlayerStateService.GetPersonalBestFor(MapService.MapHash);
		}

		private void SetupScoresTexts() {
			currentScore.text      = playerWon ? ParseScore(current) : string.Empty;
			// A null personal best leaves its text empty.
			personalBestScore.text = personalBest != null ? ParseScore(personalBest) : string.Empty;

			SwitchPanels(true);
		}

		private string ParseScore(RankedScoreState score) {
			return $"{score.score} ({DifficultyParser.ToString(score.difficulty)})";
		}

		public override string GetResultText(bool playerWon, Faction winner) {
			return playerWon ? GetText(Texts.GameResultsPopup_Single_PlayerWon)
							 : GetText(Texts.GameResultsPopup_Single_PlayerLost);
		}

		public override void CloseClicked() {
			if (ShouldClose()) {
				hide();

				return;
			}

			SendScore();
		}

		private bool ShouldClose() {
			if (!playerWon || !current.BeterThen(personalBest))
				return true;

			// While a post is under way, or after one failed, a click closes instead of posting
			// again; a retry goes through the retry button.
			if (sendingPanel.activeInHierarchy || errorPanel.activeInHierarchy)
				return true;

			// The nick is checked again here because the picker may have been left without saving.
			if (!sendToggle.isOn || !PlayerStateService.HasNick())
				return true;

			return false;
		}

		private void SendScore() {
			SwitchPanels(false, true);
			RankingService.PostScore(GetCurrentScore(), OnSendSuccess, OnSendFailure);
		}

		private void SwitchPanels(bool scores = false, bool sending = false, bool error = false) {
			scoresPanel.SetActive(scores);
			sendingPanel.SetActive(sending);
			errorPanel.SetActive(error);
			retryButton.gameObject.SetActive(error);
		}

		private void OnSendSuccess() {
			// The callbacks can arrive after the popup was closed and destroyed, for instance by a
			// click during sending.
			if (Destroyed)
				return;

			hide();
		}

		private void OnSendFailure(Exception exception) {
			Log.Exception(exception);

			if (Destroyed)
				return;

			SetUpRetry();
			SwitchPanels(false, false, true);
		}

		private void SetUpRetry() { AddButtonEvent(retryButton, SendScore, false); }

		private RankedScoreState GetCurrenScoreState() {
			return new RankedScoreState {
				mapHash    = MapService.MapHash,
				score      = TurnService.TurnCount,
				difficulty = GamePlaySettingsService.Difficulty
			};
		}

		private RankedScore GetCurrentScore() {
			return new RankedScore {
				Id         = MapService.MapHash,
				PlayerId   = CognitoService.PlayerId,
				PlayerName = PlayerStateService.GetNick(),
				Score      = TurnService.TurnCount,
				Difficulty = (int) GamePlaySettingsService.Difficulty,
				Race       = (int) RacesService.GetRace(GameStatsService.PlayerFaction),
				Faction    = (int) GameStatsService.PlayerFaction
			};
		}
	}
}
