/*
 * Uses each race power from the power button on the player's first turn, on a board from OnABoard.
 * UsePower sets the player's race, adds one charge and taps the button. Powers that need a target
 * then wait for a tap on a highlighted field. AssertSpent checks that the charge is gone, the use
 * was counted once and the button is disabled. Line reads one field's row from the map dump, which
 * shows whether the field is highlighted. The last test traces how field captures fill charge
 * progress under the map's two charging switches, and that the button locks while a computer
 * faction plays.
 */
using System.Linq;
using Rendania.Services;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// Race powers used from the game screen's power button, on the player's first turn.
    /// </summary>
    public class PowerTests : OnABoard
    {
        private IRacesService Races => services.RacesService;

        /// <summary>Makes the player that race with one charge and taps the power button.</summary>
        private void UsePower(Race race)
        {
            Races.SetRace(Me, race);
            Races.AddPowerChage(Me);
            // The dump must show one charge before the tap, so every power test starts from
            // exactly one.
            Assert.Contains("Charges \"1\"", Boot.Run("show PowerButton"));
            Boot.Run("tap PowerButton");
        }

        /// <summary>
        /// Single throws unless exactly one line of the map dump starts with the field's name and a
        /// space.
        /// </summary>
        private static string Line(IField field) => Boot.Run("map").Split('\n').Single(l => l.StartsWith(field.GameObject.name + " "));

        private void AssertSpent()
        {
            Assert.Equal(0, Races.GetPowerCharges(Me));
            Assert.Equal(1, services.GameStatsService.PowerUsage);
            Assert.Contains("PowerButton (button disabled", Boot.Run("show PowerButton"));
        }

        [Fact]
        public void SvarogRaisesOwnMoralePastTheCapAndLowersTheEnemys()
        {
            var mine = services.UnitsService.GetUnitAt(F(1, 1));
            // Morale is filled to the cap first, so the +15 below shows that the power lifts it
            // past MaxMorale.
            mine.AddMorale(1000);
            // An enemy unit of 10 is placed on grass at [4,4] so there is a morale to lower.
            var enemy = Spawn(10, Grass(4, 4), Enemy);
            int enemyMorale = enemy.Morale;
            UsePower(Race.Svarog);
            Assert.Equal(MainController.Instance.Settings.MaxMorale + 15, mine.Morale);
            Assert.Equal(enemyMorale - 15, enemy.Morale);
            AssertSpent();
        }

        [Fact]
        public void DevanaSpawnsInEachOwnCity()
        {
            var unit = services.UnitsService.GetUnitAt(F(1, 1));
            int count = unit.Count;
            UsePower(Race.Devana);
            // The capital's unit grows by 5.
            Assert.Equal(count + 5, unit.Count);
            AssertSpent();
        }

        [Fact]
        public void NyjaHitsThePickedEnemyAndAnotherTapCancelsKeepingTheCharge()
        {
            var enemy = Spawn(20, Grass(4, 4), Enemy);
            // [6,6] is made grass to serve as a non-enemy field for the cancelling tap.
            Grass(6, 6);
            UsePower(Race.Nyja);
            Assert.EndsWith("(highlighted)", Line(F(4, 4)));
            Boot.Run("tap [6,6]/Collider", "wait 1");
            // The cancelling tap leaves the enemy at 20, removes the highlight and keeps the
            // charge, and the button is enabled again.
            Assert.Equal(20, enemy.Count);
            Assert.DoesNotContain("highlighted", Line(F(4, 4)));
            Assert.Contains("PowerButton (button,", Boot.Run("show PowerButton"));
            Assert.Equal(1, Races.GetPowerCharges(Me));

            Boot.Run("tap PowerButton", "tap [4,4]/Collider");
            // The second pick hits the enemy at [4,4], bringing it from 20 down to 8.
            Assert.Equal(8, enemy.Count);
            AssertSpent();
        }

        [Fact]
        public void VelesRaisesThePickedTownsGrowth()
        {
            // The town is taken empty and granted to the player, so it is a valid pick for the
            // power.
            var town = services.CitiesService.Towns.First(t => services.UnitsService.FieldIsEmpty(t));
            services.MapService.GrantField(town, Me);
            var city = town.GameObject.GetComponent<ICity>();
            int max = city.MaxIncrease;
            UsePower(Race.Veles);
            Assert.EndsWith(", highlighted", Line(town));
            Boot.Run("tap " + town.GameObject.name + "/Collider");
            // The town's MaxIncrease goes up by 2, and its Upgrade marker is turned on.
            Assert.Equal(max + 2, city.MaxIncrease);
            Assert.True(town.GameObject.transform.Find("Upgrade").gameObject.activeSelf);
            AssertSpent();
        }

        /// <summary>
        /// The turn passes with the town pick open; on the player's next turn a tap on their unit
        /// picks it as usual.
        /// </summary>
        [Fact]
        public void AVelesPickLeftOpenAsTheTurnPassesLetsGoOfThePlayersUnits()
        {
            UsePower(Race.Veles);
            services.TurnService.FinishTurn();
            // The condition taps [1,1] only once it is the player's turn again. The loop ends at
            // the first such tap whose output is not "blocked", so the tap happens inside the
            // check, with up to 200 waits before it.
            for (int i = 0; i < 200 && !(services.TurnService.Current == Me && !Boot.Run("tap [1,1]/Collider").Contains("blocked")); i++)
                Boot.Run("wait 1");
            // After that tap, the map shows a highlight again for the picked unit's reach.
            Assert.Contains(", highlighted", Boot.Run("map"));
        }

        [Fact]
        public void ChargesCarryTheFractionFollowTheMapsSwitchesAndLockOnAComputersTurn()
        {
            var powers = services.MapService.Model.PowersSettings;
            ((RacesService)Races).charges[Me].progress = 0.98f;
            Races.FactionTakenField(Me, Faction.Neutral);
            Assert.Equal(1, Races.GetPowerCharges(Me));
            // The last argument compares to 4 decimal places, which absorbs float rounding.
            Assert.Equal(0.02f, Races.GetPowerChargeProgress(Me), 4);
            Assert.Contains("Charges \"1\"\n  Progress (progress 0.02)", Boot.Run("wait 1", "show PowerButton"));

            powers.NeutralFieldCharging = false;
            Races.FactionTakenField(Me, Faction.Neutral);
            // With neutral charging off, the neutral capture adds nothing. The enemy capture then
            // adds 0.04 × 0.49 = 0.0196.
            Assert.Equal(0.02f, Races.GetPowerChargeProgress(Me), 4);
            Races.FactionTakenField(Me, Enemy);
            Assert.Equal(0.02f + 0.04f * 0.49f, Races.GetPowerChargeProgress(Me), 4);

            (powers.NeutralFieldCharging, powers.FactionFieldCharging) = (true, false);
            Races.FactionTakenField(Me, Enemy);
            Races.FactionTakenField(Me, Faction.Neutral);
            // With neutral charging on and faction charging off, the two captures add 0.0196 in
            // all, making 0.02 + 0.0392 = 0.0592.
            Assert.Equal(0.02f + 0.08f * 0.49f, Races.GetPowerChargeProgress(Me), 4);

            bool computersTurn = false;
            // The flag is set at the next turn change, which is the first computer faction's turn.
            services.TurnService.OnNextTurn += () => computersTurn = true;
            services.TurnService.FinishTurn();
            for (int i = 0; i < 100 && !computersTurn; i++)
                Boot.Run("wait 0.1");
            // The player still holds one charge, so the disabled button comes from the turn alone.
            Assert.Contains("PowerButton (button disabled", Boot.Run("show PowerButton"));
        }
    }
}
