/*
 * Plays a campaign map and checks three things: its opening popups and goals, when map triggers
 * fire, and that ending the game drops a delayed reaction. Start opens the map from the menu on a
 * fresh prefs file. Only swaps the map's triggers for one test trigger whose story text is "fired"
 * and registers it again through OnMapReady. A test therefore sees a firing as the directory
 * popup's content text, cleared and read through Story, turning to "fired". The trigger test calls
 * the director's event methods directly instead of playing the turns that would raise them.
 */
using System;
using Rendania.Model.Direction;
using Rendania.Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class CampaignTests
    {
        /// <summary>
        /// Each call starts from a new prefs file, so the campaign opens as on a first run before
        /// the services are read.
        /// </summary>
        private static IServices Start()
        {
            Boot.Fresh();
            Boot.Run("tap Campaign", "tap Map1", "wait 3");
            return MainController.Instance.Services;
        }

        /// <summary>
        /// Tests clear this before an event and read it after to tell whether a trigger's story was
        /// shown.
        /// </summary>
        private static string Story
        {
            get => MainController.Instance.GameCanvas.directoryPopup.contentText.text;
            set => MainController.Instance.GameCanvas.directoryPopup.contentText.text = value;
        }

        /// <summary>Registers just this trigger, as a map's triggers are on map ready.</summary>
        private static MapTriggerModel Only(IServices s, MapTriggerModel trigger)
        {
            trigger.story = new StoryModel { id = "test", text = "fired" };
            // The map's own triggers are dropped, so only this trigger can set Story to "fired".
            s.MapService.GetMapTriggers().Clear();
            s.MapService.GetMapTriggers().Add(trigger);
            s.DirectorService.OnMapReady();
            return trigger;
        }

        [Fact]
        public void CampaignMapStartsFromItsScreenWithItsStoryAndGoals()
        {
            var s = Start();
            Assert.True(s.GamePlayService.IsGameOn);
            Assert.Equal(Faction.Red, s.TurnService.Current);
            Assert.Contains("[4,3] Grass Blue, units 6", Boot.Run("map"));
            Assert.Contains("Champion(Clone)", Boot.Run("show Map/Units"));
            Assert.Contains("Take the ford at [2,1]", Boot.Run("show DirectoryPopup"));
            // While the opening story popup is up, board taps are refused.
            Assert.Contains("blocked: the input blocker covers the board", Boot.Run("tap [1,1]/Collider"));

            Boot.Run("tap DirectoryPopup/Close");
            string goals = Boot.Run("show GoalsPopup");
            Assert.Contains("GoalsPopup (anim Show)", goals);
            Assert.Contains("Slay the Blue champion", goals);
            Boot.Run("wait 4");
            Assert.Contains("GoalsPopup (anim Hide)", Boot.Run("show GoalsPopup"));
            // The goals popup has hidden itself by now, and a board tap prints nothing because no
            // blocker is left.
            Assert.Equal("", Boot.Run("tap [1,1]/Collider"));

            // A tap on the goals' button after they hid themselves closes nothing more.
            Only(s, new MapTriggerModel { type = MapTriggerType.PopupClosed, popup = "goals" });
            Story = "";
            Boot.Run("tap GoalsPopup/Close");
            Assert.Equal("", Story);
        }

        /// <summary>
        /// Per type, a trigger whose condition holds fires on its own event only, and only once.
        /// </summary>
        [Fact]
        public void EachTriggerFiresOnceOnItsOwnEvent()
        {
            var s = Start();
            var director = (DirectorService)s.DirectorService;
            // The array is indexed by MapTriggerType, so its order has to follow that enum's
            // values: events[(int)type] is the type's own event.
            Action[] events = { director.OnNewTurn, director.FieldTaken, director.PopupClosed, director.OnPowerUsed,
                director.UnitKilled, director.MoraleChanged, director.UnitsCountChanged };
            // Sets the last transfer to field [2,1] with Neutral and Red, matching the field and
            // faction every test trigger below carries.
            s.MapService.LastTransfer.Refresh(2, 1, Faction.Neutral, Faction.Red);
            // The last power use gets the same faction, so a power trigger's faction matches too.
            s.RacesService.PowersManager.LastPowerUsage.faction = Faction.Red;

            foreach (MapTriggerType type in Enum.GetValues(typeof(MapTriggerType)))
            {
                // Each trigger gets the value its type checks: the current turn count for NewTurn,
                // the last killed value for UnitKilled, and 1000 for the other types. The popup is
                // the last closed one.
                Only(s, new MapTriggerModel
                {
                    type = type, faction = Faction.Red, field = new Vector2Int(2, 1), popup = s.DirectoryPopupService.LastClosed,
                    value = type == MapTriggerType.NewTurn ? s.TurnService.TurnCount : type == MapTriggerType.UnitKilled ? s.UnitsService.LastKilled : 1000,
                });
                Story = "";
                // Raises the next type's event, wrapping around: with the seven events, type index
                // 6 tries events[0], since (6 + 1) % 7 is 0.
                events[((int)type + 1) % events.Length]();
                Assert.True(Story == "", type + " fired on another event");
                events[(int)type]();
                Assert.True(Story == "fired", type + " didn't fire");
                Story = "";
                // Raising the same event a second time must leave Story empty, because each
                // trigger fires once.
                events[(int)type]();
                Assert.True(Story == "", type + " fired again");
            }

            // Two triggers met on one event both fire, though the first unregisters itself.
            Only(s, new MapTriggerModel { type = MapTriggerType.UnitKilled, value = s.UnitsService.LastKilled });
            // Adds a second trigger with the same condition that also names a winner, then
            // registers both together.
            s.MapService.GetMapTriggers().Add(new MapTriggerModel { type = MapTriggerType.UnitKilled, value = s.UnitsService.LastKilled, winner = Faction.Red });
            s.DirectorService.OnMapReady();
            director.UnitKilled();
            // The game being over shows that the second trigger, the one naming a winner, still
            // ran after the first had fired.
            Assert.False(s.GamePlayService.IsGameOn);
        }

        [Fact]
        public void GameEndCancelsADelayedReaction()
        {
            var s = Start();
            var director = (DirectorService)s.DirectorService;
            // With a delay of 2, the reaction does not come during OnNewTurn itself.
            Only(s, new MapTriggerModel { type = MapTriggerType.NewTurn, delay = 2 });
            Story = "";
            director.OnNewTurn();
            Assert.Equal("", Story);
            // Waiting 3 outlasts the delay of 2, so the story shows.
            Boot.Run("wait 3");
            Assert.Equal("fired", Story);

            Story = "";
            // The trigger already fired once, so it is registered again for the second round.
            s.DirectorService.OnMapReady();
            director.OnNewTurn();
            // Stopping the game before the delay runs out must drop the pending reaction.
            MainController.Instance.StopGame();
            Boot.Run("wait 3");
            Assert.Equal("", Story);
        }
    }
}
