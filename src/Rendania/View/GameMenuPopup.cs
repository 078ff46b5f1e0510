/*
 * In-game menu that pauses the game while it is open. Awake saves the time scale and sets it to
 * zero, and Close restores the saved scale; every button path ends in Close.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View {
	[Prefab("Prefabs/Popups/GameMenuPopup")]
	public class GameMenuPopup : Popup {
		public Button menuButton;
		public Button restartButton;
		public Button closeButton;

		private float timeScale;

		private void Awake() {
			SetupTimeScale();
			SetupButtons();
		}

		private void SetupTimeScale() {
			timeScale = Time.timeScale;
			Time.timeScale = 0;
		}

		private void SetupButtons() {
			AddButtonEvent(menuButton, Menu);
			AddButtonEvent(restartButton, Restart);
			AddButtonEvent(closeButton, Close);
		}

		private void Menu() {
			Close();
			AnalyticsService.MenuPushed();
			Controller.ShowMenu();
		}

		/// <summary>
		/// The game is stopped and a new map generated before Close, so the time scale comes back
		/// only after the new map exists.
		/// </summary>
		private void Restart() {
			AnalyticsService.RestartPushed();
			Controller.StopGame();
			MapService.GenerateMap();
			Close();
		}

		private string GetMapText() =>
			MapService.IsRankedMap ? MapService.MapName : MapService.MapSeed.ToString();

		public override void Close() {
			Time.timeScale = timeScale;
			base.Close();
		}
	}
}
