using System;
using System.Collections.Generic;
using Rendania.Model;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// A ranked game won through the result popup, against the DynamoDB stand-in on the tests' port.
    /// </summary>
    public class RankedTests
    {
        public RankedTests()
        {
            Environment.SetEnvironmentVariable("GAME_DYNAMODB_URL", DatabaseTests.TestUrl);
            Host.DynamoStandIn.EnsureRunning();
        }

        /// <summary>
        /// The game on the first ranked map is ended as the player's win in turn 1 (as taking the
        /// last enemy capital does); the map gets a fresh hash, since the stand-in outlives a test.
        /// </summary>
        [Fact]
        public void ARankedWinSendsTheScoreAndKeepsThePersonalBest()
        {
            Boot.Fresh();
            string hash = MainController.Instance.Settings.RankedMaps[0].hash = "test-" + Guid.NewGuid();
            Boot.Run("tap Ranked", "tap Map1", "tap RankedScreen/Play", "tap PickScreen/Play", "wait 3");
            var services = MainController.Instance.Services;
            services.FactionService.FinishGame(services.GameStatsService.PlayerFaction);

            Assert.Contains("Current \"1 (Normal)\"", Boot.Run("type NickPicker/Nick ", "tap NickPicker/Save", "show GameResultPopup"));
            Assert.False(services.PlayerStateService.HasNick());
            Boot.Run("type NickPicker/Nick tester", "tap NickPicker/Save", "tap GameResultPopup/Close");
            DatabaseTests.WaitFor(Host.Game.MenuUp);

            List<RankedScore> scores = null;
            services.RankingService.GetScores(hash, s => scores = s, e => throw e);
            DatabaseTests.WaitFor(() => scores != null);
            Assert.Equal(("tester", 1, 0), (scores[0].PlayerName, scores[0].Score, scores[0].Difficulty));
            Assert.Null(scores[1]);

            Boot.Again();
            Assert.Equal(1, MainController.Instance.Services.PlayerStateService.GetPersonalBestFor(hash).score);
        }

        [Fact]
        public void ALeaderboardThatFailedToLoadLoadsWhenPickedAgain()
        {
            Host.DynamoStandIn.Stop();
            Boot.Fresh();
            Boot.Run("tap Ranked", "tap Map1");
            DatabaseTests.WaitFor(() => Boot.Run("show Ranking").Contains("Error"));
            Host.DynamoStandIn.EnsureRunning();
            Boot.Run("tap Map1");
            DatabaseTests.WaitFor(() => Boot.Run("show Ranking").Contains("Row1"));
        }
    }
}
