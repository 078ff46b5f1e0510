/*
 * Per-mode strategy for the result popup: SetUp receives the popup's hide callback, GetResultText
 * supplies its text, and CloseClicked handles its button.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;
using UniRx;
using System;

namespace Rendania.View.Popups.GameResult {
	public abstract class GameResultManager : HexMB {
		public abstract void SetUp(bool playerWon, Faction winner, Action hide);
		public abstract string GetResultText(bool playerWon, Faction winner);
		public abstract void CloseClicked();
	}
}
