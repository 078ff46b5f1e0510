/*
 * Holds the shared board for the rule tests and the tests themselves. OnABoard starts a new game
 * for each test instance and gives helpers to read fields, turn them into grass, mountains or
 * towns, place units and move them. The test classes then check path finding and reach, combat
 * results, merging units into a stack, field capture and faction removal, turn order and counting,
 * morale bounds, and race unlocking from recorded games. Most tests make their fields plain grass
 * first, so terrain from the map does not change the numbers they assert.
 */
using System.Collections.Generic;
using System.Linq;
using Rendania.Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// The rules a game rests on, through the game's own services on a game started from the pick
    /// screen (the player's first turn, capital [1,1]); the fields used are made plain grass first.
    /// </summary>
    public abstract class OnABoard
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so this initializer gives each test its own
        /// new game.
        /// </summary>
        protected readonly IServices services = Boot.NewGame();
        protected Faction Me => services.FactionService.GetHumanPlayers()[0];
        /// <summary>
        /// This is read each time from the current owner of [1,7], so it changes once that field is
        /// taken.
        /// </summary>
        protected Faction Enemy => F(1, 7).FactionMember.Faction;

        protected IField F(int x, int y) => services.MapService.GetField(x, y);

        protected IField Grass(int x, int y)
        {
            ((Field)F(x, y)).SetAsGrass();
            return F(x, y);
        }

        protected IUnit Spawn(int count, IField field, Faction faction)
        {
            // Every spawned unit is loaded with the Devana race, whatever its faction.
            services.UnitsPoolService.LoadUnit(new UnitSetupCommand(count, field, faction), Race.Devana);
            return services.UnitsService.GetUnitAt(field);
        }

        /// <summary>Moves the unit as a tap would and lets the move play out.</summary>
        protected void Move(IUnit unit, IField to)
        {
            unit.MoveTo(to, null);
            // The wait lets the move and any fight or capture finish before the caller asserts.
            Boot.Run("wait 3");
        }
    }

    public class PathFindingTests : OnABoard
    {
        [Fact]
        public void PathsGoAroundMountainsWhileTheDistanceCountsHexSteps()
        {
            // These fields around [1,1] are made grass so the only blockers are the two mountains
            // set next.
            foreach (var (x, y) in new[] { (1, 0), (2, 0), (3, 0), (3, 1), (1, 2), (2, 3), (3, 2) })
                Grass(x, y);
            ((Field)F(2, 1)).SetAsMountain();
            ((Field)F(2, 2)).SetAsMountain();

            // Distance counts hex steps and ignores terrain: [2,2] is one step from [1,1] even
            // though it is a mountain.
            Assert.Equal(1, services.PathFindingService.Distance(F(1, 1), F(2, 2)));
            Assert.Equal(2, services.PathFindingService.Distance(F(1, 1), F(3, 1)));
            Assert.Equal(3, services.PathFindingService.Distance(F(1, 1), F(3, 3)));
            var path = services.PathFindingService.PathTo(services.MapService.Map, F(1, 1), F(3, 1));
            // The detour around the mountains takes 4 fields ending at [3,1], while the direct
            // distance is 2. InRange with range 2 is therefore false.
            Assert.Equal(4, path.Count);
            Assert.Equal(F(3, 1), path.Last());
            Assert.DoesNotContain(path, f => f.IsMountain());
            Assert.False(services.PathFindingService.InRange(services.MapService.Map, F(1, 1), F(3, 1), 2));
            // A mountain target has no path, and PathTo returns null.
            Assert.Null(services.PathFindingService.PathTo(services.MapService.Map, F(1, 1), F(2, 1)));
        }

        [Fact]
        public void ATapOutOfReachOrOnAMountainMovesNothing()
        {
            ((Field)F(2, 1)).SetAsMountain();
            var unit = services.UnitsService.GetUnitAt(F(1, 1));
            // The first pair taps the mountain next to the unit, and the second taps [6,6], beyond
            // its reach. Neither tap moves the unit or marks it used.
            Boot.Run("tap [1,1]/Collider", "tap [2,1]/Collider", "wait 2", "tap [1,1]/Collider", "tap [6,6]/Collider", "wait 2");
            Assert.Same(unit, services.UnitsService.GetUnitAt(F(1, 1)));
            Assert.False(unit.Used);
        }
    }

    public class CombatTests : OnABoard
    {
        [Fact]
        public void TheStrongerSideWinsAndTheWinnerLosesTheLosersShare()
        {
            var attacker = Spawn(20, Grass(4, 4), Me);
            Spawn(10, Grass(5, 4), Enemy);
            Move(attacker, F(5, 4));
            Assert.Same(attacker, services.UnitsService.GetUnitAt(F(5, 4)));
            // 20 attacking 10 wins. The attacker loses the defender's 10 and ends with 10 at
            // [5,4].
            Assert.Equal(10, attacker.Count);

            var weak = Spawn(5, Grass(6, 6), Me);
            var defender = Spawn(10, Grass(7, 6), Enemy);
            Move(weak, F(7, 6));
            // 5 attacking 10 loses. The attacker is gone from [6,6], and the defender drops from
            // 10 to 5.
            Assert.Null(services.UnitsService.GetUnitAt(F(6, 6)));
            Assert.Equal(5, defender.Count);
        }

        [Fact]
        public void ReinforcementFillsTheStackAndTheOverflowStaysBehind()
        {
            int max = MainController.Instance.Settings.UnitMaxCount;
            var moving = Spawn(max - 10, Grass(4, 4), Me);
            var stack = Spawn(30, Grass(5, 4), Me);
            Move(moving, F(5, 4));
            Assert.Equal(max, stack.Count);
            // (max − 10) + 30 = max + 20, so the stack fills to max and 20 stay on [4,4].
            Assert.Equal(20, services.UnitsService.GetUnitAt(F(4, 4)).Count);
        }
    }

    public class MapTests : OnABoard
    {
        [Fact]
        public void MovingInTakesTheFieldAndItsFreeNeighboursButNotCitiesOrOccupiedOnes()
        {
            var unit = Spawn(10, Grass(4, 5), Me);
            var neighbours = new[] { (5, 6), (6, 6), (6, 5), (5, 4), (4, 6) }.Select(p => Grass(p.Item1, p.Item2)).ToList();
            ((Field)F(5, 6)).SetAsTown();
            Spawn(3, F(6, 6), Enemy);
            Move(unit, Grass(5, 5));

            Assert.Equal(Me, F(5, 5).FactionMember.Faction);
            // The field the unit left, [4,5], and the free grass neighbours of [5,5] all become
            // the player's.
            Assert.All(new[] { F(6, 5), F(5, 4), F(4, 6), F(4, 5) }, f => Assert.Equal(Me, f.FactionMember.Faction));
            Assert.NotEqual(Me, F(5, 6).FactionMember.Faction);
            Assert.NotEqual(Me, F(6, 6).FactionMember.Faction);
        }

        [Fact]
        public void TakingAFactionsOriginCapitalEndsThatFaction()
        {
            // Enemy is captured before the move, because afterwards [1,7] belongs to the player.
            var enemy = Enemy;
            // A 60-strong unit moves from [1,6] onto the enemy capital at [1,7].
            Move(Spawn(60, Grass(1, 6), Me), F(1, 7));

            Assert.DoesNotContain(enemy, services.FactionService.ActiveFactions);
            Assert.Empty(services.UnitsService.GetAllUnits(enemy));
            Assert.DoesNotContain(services.MapService.Map.fields, f => f.FactionMember.Faction == enemy);
            Assert.Equal(Me, F(1, 7).FactionMember.Faction);
        }
    }

    public class TurnTests : OnABoard
    {
        [Fact]
        public void TurnsPassInOrderAndEachRoundCountsOnce()
        {
            var order = new List<Faction>();
            // Each turn change adds the faction that now plays.
            services.TurnService.FullOnNextTurn += (prev, current) => order.Add(current);
            var factions = services.FactionService.ActiveFactions.ToList();
            services.TurnService.FinishTurn();
            // The loop waits until the turn is back with the player, for up to 100 seconds.
            for (int i = 0; i < 100 && order.LastOrDefault() != Me; i++)
                Boot.Run("wait 1");

            // The player is first in ActiveFactions, so one round lists every other faction in
            // order and then the player. The round raises TurnCount from 1 to 2.
            Assert.Equal(factions.Skip(1).Append(Me), order);
            Assert.Equal(2, services.TurnService.TurnCount);
        }

        [Fact]
        public void ResumingTheComputerPlayersOnAHumansTurnMovesNoneOfTheHumansUnits()
        {
            services.AIService.StopExecution();
            services.AIService.ResumeExecution();
            Boot.Run("wait 5");
            // Restarting the computer players during the human's turn must leave every human unit
            // unused.
            Assert.Equal(services.UnitsService.GetAllUnits(Me).Count, services.UnitsService.GetAllUnusedUnits(Me).Count);
        }
    }

    public class MoraleTests : OnABoard
    {
        [Fact]
        public void MoraleStaysWithinItsBoundsUnlessRaisedWithoutLimit()
        {
            var settings = MainController.Instance.Settings;
            var unit = Spawn(10, Grass(4, 4), Me);
            unit.AddMorale(1000);
            // AddMorale stops at MaxMorale, and ChangeMorale(−1000) stops at MinMorale.
            Assert.Equal(settings.MaxMorale, unit.Morale);
            unit.ChangeMorale(-1000);
            Assert.Equal(settings.MinMorale, unit.Morale);
            unit.AddMoraleWithoutLimit(1000);
            unit.AddMorale(5);
            // From MinMorale, AddMoraleWithoutLimit(1000) gives MinMorale + 1000. AddMorale(5)
            // then adds nothing to that value.
            Assert.Equal(settings.MinMorale + 1000, unit.Morale);
        }
    }

    public class RaceTests
    {
        [Fact]
        public void RacesAreOwnedOnceTheStatsReachTheirRequirement()
        {
            Boot.Fresh();
            var players = MainController.Instance.Services.PlayerStateService;
            // A fresh start owns only Devana, and Nyja shows 0 of 2.
            Assert.Equal(new[] { Race.Devana }, players.GetOwnedRaces());
            Assert.Contains("(0/2)", players.GetProgressDescriptionFor(Race.Nyja));

            players.GameFinished(true, 4);
            players.GameFinished(true, 6);
            players.GameFinished(false, 0);
            // After two wins and a loss, all four races are owned, listed in this order.
            Assert.Equal(new[] { Race.Svarog, Race.Devana, Race.Nyja, Race.Veles }, players.GetOwnedRaces());
        }
    }
}
