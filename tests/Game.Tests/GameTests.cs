/*
 * Plays a whole single-player game through Boot.Run text commands. On the human faction's turn it
 * taps that faction's first unused unit and then a highlighted field. Otherwise it waits. This
 * repeats until the result popup shows or 600 rounds pass. It then checks that the popup names a
 * win or a loss, that the collected output logged the GameResult analytics event with the same
 * outcome, that the game counted toward the Svarog unlock, and that closing the popup brings the
 * menu back.
 */
using System.Linq;
using Xunit;

namespace Game.Tests
{
    public class GameTests
    {
        /// <summary>
        /// Each of the player's turns taps a ready unit, then a free field in its highlighted reach;
        /// the computer factions play by themselves until the result popup shows.
        /// </summary>
        [Fact]
        public void SinglePlayerGameRunsFromThePickScreenToItsResult()
        {
            var services = Boot.NewGame();
            var me = services.FactionService.GetHumanPlayers()[0];
            string output = "";
            // The 600 cap ends the loop if the game never finishes, so the popup asserts below
            // fail instead of the test hanging.
            for (int i = 0; i < 600 && !Boot.Run("show Canvas").Contains("GameResultPopup"); i++)
            {
                // A null unit covers both cases the test does not play: another faction's turn, or
                // a human turn with every unit already used.
                var unit = services.TurnService.Current == me ? services.UnitsService.GetAllUnusedUnits(me).FirstOrDefault() : null;
                if (unit == null)
                {
                    output += Boot.Run("wait 2");
                    continue;
                }
                Boot.Run("tap " + unit.Field.GameObject.name + "/Collider");
                // An active Highlight child marks a field in the tapped unit's reach. Empty fields
                // sort first, so an occupied field is picked only when no empty one is
                // highlighted, and First throws if none is highlighted.
                var target = services.MapService.Map.fields.Where(f => f != unit.Field && f.GameObject.transform.Find("Highlight").gameObject.activeSelf)
                    .OrderBy(f => services.UnitsService.FieldIsEmpty(f) ? 0 : 1).First();
                output += Boot.Run("tap " + target.GameObject.name + "/Collider", "wait 1");
            }

            string popup = Boot.Run("show GameResultPopup");
            bool won = popup.Contains(services.TextsService.GetText(Texts.GameResultsPopup_Single_PlayerWon));
            // The map dump in the message shows the board when neither result text appears.
            Assert.True(won || popup.Contains(services.TextsService.GetText(Texts.GameResultsPopup_Single_PlayerLost)), popup + Boot.Run("map"));
            Assert.Contains("analytics: GameResult", output);
            Assert.Contains("playerWon=" + won, output);
            // One finished game, won or lost, counts as 1 of the 3 games Svarog needs.
            Assert.Equal("Play 3 games to unlock (1/3)", services.PlayerStateService.GetProgressDescriptionFor(Race.Svarog));

            Boot.Run("tap GameResultPopup/Close", "wait 3");
            Assert.True(Host.Game.MenuUp());
        }
    }
}
