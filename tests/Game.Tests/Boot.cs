using System;
using System.IO;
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

        public static string Run(params string[] commands)
        {
            string output = "";
            foreach (string command in commands)
                output += Host.Game.Run(command);
            return output;
        }
    }
}
