using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading;
using Rendania.Model;
using Rendania.Services;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>
    /// DatabaseService against the DynamoDB stand-in, which the tests start on their own port.
    /// </summary>
    public class DatabaseTests
    {
        public const string TestUrl = "http://127.0.0.1:8123";

        /// <summary>
        /// xUnit builds a new instance for each test, so every test sets the address and checks the
        /// server again.
        /// </summary>
        public DatabaseTests()
        {
            Environment.SetEnvironmentVariable("GAME_DYNAMODB_URL", TestUrl);
            Host.DynamoStandIn.EnsureRunning();
        }

        [Fact]
        public void PostRefusesAWorseScoreAndReplacesItWithABetterOne()
        {
            var db = BootDatabase();
            string id = Guid.NewGuid().ToString();

            // Scores are turn counts, and lower is better. 20 at difficulty 2 is stored; 30 at
            // difficulty 2 is refused as worse. 5 at difficulty 1 is refused too, so a lower
            // difficulty does not replace a higher one even with fewer turns.
            Assert.Null(Post(db, Score(id, 2, 20)));
            Assert.IsType<UpdateVerificationException>(Post(db, Score(id, 2, 30)));
            Assert.IsType<UpdateVerificationException>(Post(db, Score(id, 1, 5)));
            RankedScore stored = null;
            // The error callback rethrows, and the result arrives on a later frame, hence the
            // wait.
            db.Get<RankedScore>(id, s => stored = s, e => throw e);
            WaitFor(() => stored != null);
            Assert.Equal(20, stored.Score);

            // 15 at the same difficulty beats the stored 20 and is accepted.
            Assert.Null(Post(db, Score(id, 2, 15)));
            List<RankedScore> scores = null;
            db.Query<RankedScore>(id, 10, s => scores = s, e => throw e);
            WaitFor(() => scores != null);
            // There is exactly one record under the id: the better score replaced the old one
            // rather than adding a second.
            Assert.Equal(15, Assert.Single(scores).Score);
            Assert.Equal("nick", scores[0].PlayerName);
        }

        [Fact]
        public void AServerThatIsDownReportsThroughOnFailure()
        {
            // The client reads the address on its first request.
            Environment.SetEnvironmentVariable("GAME_DYNAMODB_URL", "http://127.0.0.1:1");
            // Timing starts before the boot, so the boot and the failing post together must finish
            // under 10 seconds.
            var clock = Stopwatch.StartNew();
            Exception error;
            try
            {
                error = Post(BootDatabase(), Score(Guid.NewGuid().ToString(), 1, 10));
            }
            finally
            {
                Environment.SetEnvironmentVariable("GAME_DYNAMODB_URL", TestUrl);
            }
            Assert.NotNull(error);
            // The failure must be a connection error, not the refusal of a worse score.
            Assert.IsNotType<UpdateVerificationException>(error);
            Assert.True(clock.Elapsed < TimeSpan.FromSeconds(10));
        }

        static IDatabaseService BootDatabase()
        {
            Boot.Fresh();
            return MainController.Instance.Services.DatabaseService;
        }

        /// <summary>
        /// Score holds the turn count.
        /// </summary>
        static RankedScore Score(string id, int difficulty, int turns) =>
            new RankedScore { Id = id, PlayerName = "nick", PlayerId = "player", Score = turns, Difficulty = difficulty };

        /// <summary>Posts and runs frames until a callback came; the failure, or null on success.</summary>
        static Exception Post(IDatabaseService db, RankedScore score)
        {
            bool done = false;
            Exception error = null;
            // Both callbacks set done; only the failure callback leaves an exception behind.
            db.Post(score, () => done = true, e => { error = e; done = true; });
            WaitFor(() => done);
            return error;
        }

        /// <summary>Frames, with a little wall-clock time each since the requests run on other threads.</summary>
        internal static void WaitFor(Func<bool> done)
        {
            var clock = Stopwatch.StartNew();
            // Loops for at most 10 seconds of wall clock; each round steps one engine frame and
            // then sleeps 5 ms.
            while (!done() && clock.Elapsed < TimeSpan.FromSeconds(10))
            {
                Engine.Step();
                Thread.Sleep(5);
            }
            // done is checked once more here, so a callback that came during the last sleep still
            // counts.
            Assert.True(done(), "no callback within 10 s");
        }
    }
}
