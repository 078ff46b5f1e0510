/*
 * Runs the hot seat mode through menu taps. The first test unlocks Svarog with three recorded lost
 * games, starts a two-player game and lets each human tap a capital while the banner names whose
 * pick it is. It then checks which faction owns each capital, what race each has, and how many
 * factions the computer controls. Next it waits for each human turn in order, checks that the
 * camera sits on that faction's origin, and moves that faction's unit to an empty highlighted
 * field. The second test steps the pick screen through slot counts and checks after each tap
 * whether Play is enabled.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class HotSeatTests
    {
        /// <summary>
        /// Two players (Devana, and Svarog once three games unlock it) pick [1,1] and [9,7] in turn;
        /// each one's turn zooms the camera to its capital and lets it move its own units.
        /// </summary>
        [Fact]
        public void TwoPlayersPickTheirCapitalsInTurnAndEachPlaysTheirOwnTurn()
        {
            Boot.Fresh();
            for (int i = 0; i < 3; i++)
                MainController.Instance.Services.PlayerStateService.GameFinished(false, 0);
            // The script opens hot seat, adds a second player, gives that player Svarog, starts
            // the game, then taps [1,1] and [9,7] as the two capital picks, showing the banner
            // before each pick.
            string output = Boot.Run("tap HotSeat", "tap Player2", "tap Svarog", "tap Play", "wait 5", "show InfoBanner", "tap [1,1]/Collider", "wait 1", "show InfoBanner", "tap [9,7]/Collider", "wait 3");
            Assert.Contains("Player 1, pick your capital.", output);
            Assert.Contains("Player 2, pick your capital.", output);

            var services = MainController.Instance.Services;
            Faction first = services.MapService.GetField(1, 1).FactionMember.Faction, second = services.MapService.GetField(9, 7).FactionMember.Faction;
            // The key f == second is false for first and true for second, so the sort puts first
            // ahead of second. The assert holds only if the human players are exactly these two
            // factions.
            Assert.Equal(new[] { first, second }, services.FactionService.GetHumanPlayers().OrderBy(f => f == second));
            Assert.Equal(Race.Devana, services.RacesService.GetRace(first));
            Assert.Equal(Race.Svarog, services.RacesService.GetRace(second));
            Assert.Equal(3, services.FactionService.ActiveFactions.Count(services.FactionService.AIControlled)); // two computer factions and neutral
            // Once both capitals are picked, the banner is hidden.
            Assert.Contains("InfoBanner (inactive)", Boot.Run("show InfoBanner"));

            var camera = Object.FindObjectOfType<CameraManager>().transform;
            // Each faction is paired with its capital's object name, which is used to build the
            // tap path.
            foreach (var (faction, capital) in new[] { (first, "[1,1]"), (second, "[9,7]") })
            {
                // The loop waits up to 30 rounds of 2 seconds for this faction's turn. The extra
                // wait afterwards gives the camera time to reach the capital before the distance
                // check.
                for (int i = 0; i < 30 && services.TurnService.Current != faction; i++)
                    Boot.Run("wait 2");
                Boot.Run("wait 2");
                Assert.Equal(faction, services.TurnService.Current);
                // Both humans play inside turn 1, so a full round has not passed when the second
                // one moves.
                Assert.Equal(1, services.TurnService.TurnCount);
                var field = services.FactionService.GetOriginFor(faction);
                // Casting to Vector2 drops z, so only the planar position must lie within 0.1 of
                // the origin field.
                Assert.True(Vector3.Distance((Vector2)camera.position, (Vector2)field.Transform.position) < 0.1f, camera.position + " " + capital);

                // The unit is looked up before the move so its Field can be compared with the
                // target afterwards.
                var unit = services.UnitsService.GetUnitAt(field);
                Boot.Run("tap " + capital + "/Collider");
                // Only an empty highlighted field is taken, so the tap is a plain move and not an
                // attack or a merge.
                var target = services.MapService.Map.fields.First(f => f != field && f.GameObject.transform.Find("Highlight").gameObject.activeSelf && services.UnitsService.FieldIsEmpty(f));
                Boot.Run("tap " + target.GameObject.name + "/Collider", "wait 2");
                Assert.Equal(target, unit.Field);
            }
        }

        [Fact]
        public void PlayStaysDisabledUntilEveryActiveSlotHasARace()
        {
            Boot.Fresh();
            // Each pair is a tap and whether Play should be enabled after it. Raising the count
            // with Players3 or Players4 disables Play until the new slot's Player tap. Returning
            // to Players2 enables it again.
            var steps = new (string tap, bool enabled)[]
            {
                ("HotSeat", false), ("Player2", true), ("Players3", false), ("Play", false),
                ("Player3", true), ("Players4", false), ("Players2", true),
            };
            foreach (var (tap, enabled) in steps)
                Assert.Equal(enabled, !Boot.Run("tap " + tap, "show Play").Contains("Play (button disabled)"));
            Assert.True(Host.Game.MenuUp());

            // a campaign game, started without a pick screen, is not played as hot seat
            Boot.Run("tap Back", "tap Campaign");
            Assert.False(MainController.Instance.Services.GamePlaySettingsService.MultiPlayer);
        }
    }
}
