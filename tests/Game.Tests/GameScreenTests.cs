/*
 * Plays a fresh single-player game through the host's tap, hold, drag, wait and show commands and
 * checks the in-game screen. It covers the menu's pause, restart and exit, long-press tooltips,
 * the turns tutorial, the switch between music tracks and the limits on dragging the camera. Most
 * tests start from Boot.NewGame, the player's first turn with capital [1,1]. They compare the text
 * the commands print or the services' state.
 */
using System.Linq;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    public class GameScreenTests
    {
        [Fact]
        public void TheInGameMenuPausesRestartsTheMapAndLeavesToTheMenu()
        {
            var services = Boot.NewGame();
            // Ending the human turn lets the other factions move, so the board would change over
            // time if nothing paused it.
            services.TurnService.FinishTurn();
            Boot.Run("wait 1.5", "tap Canvas/Menu");
            string board = Boot.Run("map");
            // The open menu sets the time scale to 0, and waiting 10 more leaves the board as it
            // was.
            Assert.Equal(0, Time.timeScale);
            Assert.Equal(board, Boot.Run("wait 10", "map"));

            Boot.Run("tap GameMenuPopup/Close", "wait 10");
            // Closing the menu restores the time scale, and the other factions' moves change the
            // board.
            Assert.Equal(1, Time.timeScale);
            Assert.NotEqual(board, Boot.Run("map"));

            // Restart keeps the map seed and goes back to picking a capital, so the game is not on
            // yet.
            int seed = services.MapService.MapSeed;
            Boot.Run("tap Canvas/Menu", "tap GameMenuPopup/Restart", "wait 5");
            Assert.False(services.GamePlayService.IsGameOn);
            Assert.Equal(seed, services.MapService.MapSeed);
            Assert.Contains("Pick your capital", Boot.Run("show InfoBanner"));

            // Picks the capital again to start the game, then leaves through the game menu's Menu
            // button to the main menu.
            Boot.Run("tap [1,1]/Collider", "wait 3", "tap Canvas/Menu", "tap GameMenuPopup/Menu", "wait 5");
            Assert.True(Host.Game.MenuUp());
        }

        [Fact]
        public void ALongPressShowsTheTooltipOfWhatIsHeldAndTheReleaseHidesIt()
        {
            var services = Boot.NewGame();
            var unit = services.UnitsService.GetUnitAt(services.MapService.GetField(1, 1));
            // A hold of 2 on the army at [1,1] prints its tooltip with the current troops and
            // morale.
            Assert.Contains($"Werewolfs of Red: {unit.Count} troops, morale {unit.Morale}.", Boot.Run("hold [1,1]/Collider 2"));
            // After the release, the ToolTips object shows only its name, with nothing inside.
            Assert.Equal("ToolTips\n", Boot.Run("show ToolTips"));
            // A hold of 1 is too short to count as held.
            Assert.DoesNotContain("held", Boot.Run("hold [1,1]/Collider 1"));

            // The tooltip is built on each hold: after 3 units are added, it shows the count read
            // from the unit after the add.
            services.UnitsService.AddUnits(unit.Field, 3);
            Assert.Contains($"{unit.Count} troops", Boot.Run("hold [1,1]/Collider 2"));
            var water = services.MapService.Map.fields.First(f => f.IsWater());
            // Water fields, held through their collider, and the power button give tooltips too.
            Assert.Contains("Water: two steps to cross.", Boot.Run($"hold {water.GameObject.name}/Collider 2"));
            Assert.Contains("Devana's call", Boot.Run("hold PowerButton 2"));
        }

        [Fact]
        public void WithTutorialsOnTheTurnsTutorialOpensAndItsButtonClosesIt()
        {
            Boot.NewGame();
            // Tutorials are off on a fresh prefs file, so no tutorial object is on the canvas.
            Assert.DoesNotContain("Tutorial", Boot.Run("show Canvas"));

            Boot.Fresh();
            // Flipping the Tutorials setting before starting turns them on for this game.
            Boot.Run("tap Settings", "toggle Tutorials", "tap MenuPopup/Close", "tap SinglePlayer", "tap Play", "wait 5", "tap [1,1]/Collider", "wait 3");
            Assert.Contains("Tap one of your armies", Boot.Run("show Tutorial1"));
            Boot.Run("tap Tutorial1/Close");
            Assert.DoesNotContain("Tutorial", Boot.Run("show Canvas"));
        }

        [Fact]
        public void FightMusicComesWithTheSetShareOfTownsAndMenuMusicAfterTheGame()
        {
            var services = Boot.NewGame();
            var me = services.FactionService.GetHumanPlayers()[0];
            var music = MainController.Instance.SoundsManager.MusicManager;
            var towns = services.CitiesService.Towns;
            // The game starts with the light track.
            Assert.Equal("MusicLight", music.musicSource.clip.name);

            // A single town is not enough to reach the share that switches the music here.
            services.MapService.GrantField(towns[0], me);
            Assert.Equal("MusicLight", music.musicSource.clip.name);
            // Takes the share of towns, truncated: with a share of 0.3 and 7 towns, 2.1 becomes 2.
            // towns[0] is among them and already granted, so the player ends with exactly that
            // many.
            foreach (var town in towns.Take((int)(MainController.Instance.Settings.CitiesPercentageToChangeMusic * towns.Count)))
                services.MapService.GrantField(town, me);
            Assert.Equal("MusicFight", music.musicSource.clip.name);

            // Ending the game brings the menu track after a short wait and stops the ambient
            // sound.
            services.FactionService.FinishGame(me);
            Boot.Run("wait 1");
            Assert.Equal("MusicMenu", music.musicSource.clip.name);
            Assert.False(music.ambientSource.isPlaying);
        }

        [Fact]
        public void DraggingHoldsTheCameraWithinTheMapAndOnlyOnAHumansTurn()
        {
            var services = Boot.NewGame();
            var camera = MainController.Instance.CameraManager.transform;
            // These are the first and last fields of the map, the two corners the camera may
            // reach.
            var corners = new[] { services.MapService.GetField(0, 0), services.MapService.GetField(services.MapService.MapWidth - 1, services.MapService.MapHeight - 1) };
            // A large positive drag ends with the camera over field [0,0], and a large negative
            // one over the far corner; only x and y are compared.
            foreach (var (corner, delta) in corners.Zip(new[] { "5000 5000", "-5000 -5000" }))
            {
                Boot.Run("drag [5,5]/Collider " + delta, "wait 3");
                Assert.Equal((Vector2)corner.Transform.position, (Vector2)camera.position);
            }

            // After a zoom out, a zoom in to where the camera already is gives dragging back.
            var cameras = (CameraManager)MainController.Instance.CameraManager;
            cameras.ZoomOut(() => { });
            Boot.Run("wait 5");
            cameras.ZoomIn(camera.position, () => { });
            Boot.Run("wait 1");
            // The mover is enabled again, so dragging works after the zoom in.
            Assert.True(cameras.mover.enabled);

            services.TurnService.FinishTurn();
            // Once the turn passes to another faction, a drag is refused as blocked.
            Assert.Contains("blocked", Boot.Run("wait 1.5", "drag [5,5]/Collider 500 0"));
        }
    }
}
