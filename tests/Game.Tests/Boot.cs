using System;
using System.IO;
using Rendania.Services;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Game.Tests
{
    /// <summary>
    /// Boots the host with a fresh prefs file, so each test starts as a first run.
    /// </summary>
    public static class Boot
    {
        public static string Fresh()
        {
            Environment.SetEnvironmentVariable("GAME_PREFS_FILE", Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid() + ".json"));
            return Again();
        }

        public static string Again()
        {
            string output = Host.Game.Boot();
            Assert.Contains("ready", output);
            return output;
        }

        /// <summary>
        /// A fresh single-player game from the pick screen with the capital [1,1] picked: the
        /// player's first turn. Returns the game's services.
        /// </summary>
        public static IServices NewGame()
        {
            Fresh();
            Run("tap SinglePlayer", "tap Play", "wait 5", "tap [1,1]/Collider", "wait 3");
            var services = MainController.Instance.Services;
            Assert.True(services.GamePlayService.IsGameOn);
            return services;
        }

        public static string Run(params string[] commands)
        {
            string output = "";
            foreach (string command in commands)
                output += Host.Game.Run(command);
            return output;
        }
    }
}
