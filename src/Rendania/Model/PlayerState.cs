/*
 * Serializable player data: game statistics, races, and ranked results kept by map hash with score
 * and difficulty.
 */
using System;

namespace Rendania.Model {
    [Serializable]
    public class PlayerState {
        public Stats stats;
        public RacesList races;
        public RankedScoreStatesList rankedScores;
    }

    [Serializable]
    public class RankedScoreState {
        public string mapHash;
        public int score;
        public Difficulty difficulty;
    }

    [Serializable]
    public class Stats {
        public int gamesPlayed;
        public int gamesWon;
        public int powersUsed;
    }
}
