/*
 * End-of-game popup. Setup picks a per-mode manager (hot-seat for multiplayer, else ranked for a
 * ranked map, else random) and wires the button to it. It then sets the portrait, text, win/lose
 * animation and sound before showing itself. Closing goes through the manager, which gets Close as
 * its hide callback, so every close path also returns to the menu.
 */
using Rendania.View.Popups.GameResult;
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

namespace Rendania.View.Popups {
	[Prefab("Prefabs/Popups/GameResultPopup")]
	public class GameResultsPopup : Popup {
		public TextMeshProUGUI      resultText;
		public Animator        animator;
		public Button          button;
		public Image           portrait;
		public GameResultManager random;
		public GameResultManager hotseat;
		public GameResultManager ranked;
		private GameResultManager manager;

		public virtual void Setup(bool playerWon, Faction winner) {
			// The manager must be chosen first because both the button and the text come from it.
			SetupManager(playerWon, winner);
			SetupButton();
			SetupPortrait();
			SetupText(playerWon, winner);
			SetupAnimation(playerWon);
			SetupSoundEffect(playerWon);
			SetActive(true);
		}

		private void SetupManager(bool playerWon, Faction winner) {
			manager = GetManager();
			manager.SetUp(playerWon, winner, Close);
		}

		private void SetupText(bool playerWon, Faction winner) {
			resultText.text = manager.GetResultText(playerWon, winner);
		}

		private void SetupAnimation(bool playerWon) { animator.SetBool("Won", playerWon); }

		private void SetupPortrait() {
			// The portrait always shows the race of the first human player, whoever won.
			portrait.sprite = AssetsReferences.GetAvatarFor(RacesService.GetRace(FactionService.GetHumanPlayers()[0]));
		}

		protected void SetupButton() { AddButtonEvent(button, manager.CloseClicked, false); }

		public override void Close() {
			base.Close();
			Controller.ShowMenu();
		}

		private void SetupSoundEffect(bool playerWon) {
			SoundsManager.PlaySoundEffect(playerWon ? SoundReferences.GameWon : SoundReferences.GameLost);
		}

		private GameResultManager GetManager() {
			if(GamePlaySettingsService.MultiPlayer)
				return hotseat;

			if(MapService.IsRankedMap)
				return ranked;

			return random;
		}
	}
}
