/*
 * Result handling for ordinary single-player maps. The close button just runs the hide callback,
 * and the text depends only on whether the player won, not on the winner.
 */
using Rendania.Model;
using UnityEngine;
using UnityEngine.UI;
using System;

namespace Rendania.View.Popups.GameResult {
	public class RandomManager : GameResultManager {
		private Action hide;

		public override void SetUp(bool playerWon, Faction winner, Action hide) { this.hide = hide; }

		public override string GetResultText(bool playerWon, Faction winner) {
			return playerWon ? GetText(Texts.GameResultsPopup_Single_PlayerWon)
							 : GetText(Texts.GameResultsPopup_Single_PlayerLost);
		}

		public override void CloseClicked() { hide(); }
	}
}
