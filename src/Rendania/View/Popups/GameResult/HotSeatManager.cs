/*
 * Result handling for hot-seat games. Closing simply runs the hide callback, and a win inserts the
 * winner faction's name into the result text.
 */
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Rendania.View.Popups.GameResult {
	public class HotSeatManager : GameResultManager {
		private Action hide;

		public override void SetUp(bool playerWon, Faction winner, Action hide) { this.hide = hide; }

		public override string GetResultText(bool playerWon, Faction winner) {
			return playerWon ? TextsService.GetText(Texts.GameResultsPopup_HotSeat_PlayerWon_1, winner.ToString())
							 : TextsService.GetText(Texts.GameResultsPopup_HotSeat_PlayerLost);
		}

		public override void CloseClicked() { hide(); }
	}
}
