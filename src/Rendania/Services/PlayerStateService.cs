/*
 * Keeps the player's progress as one state object read lazily through CognitoService and filled in
 * so its stats and lists are never null, while the nick is read and written as a separate string
 * value on every call. A race's ownership is worked out from the unlocked list together with the
 * live stats, and GameFinished records into that list every requirement now reached. Ranked scores
 * hold one entry per map hash. GameFinished and ReplaceRankedScore each end by writing the whole
 * state back with Save.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;

namespace Rendania.Services
{
    /// <summary>
    /// The player's progress, kept through CognitoService: stats, races unlocked by their
    /// requirements, the nick and the best ranked score per map.
    /// </summary>
    public class PlayerStateService : Service, IPlayerStateService
    {
        private const string PlayerSet = "Player";
        private const string StateValue = "State";
        private const string NickValue = "Nick";

        /// <summary>
        /// The order here is the order GetOwnedRaces returns, and only these races are checked for
        /// unlocking.
        /// </summary>
        private static readonly Race[] PlayableRaces = { Race.Svarog, Race.Devana, Race.Nyja, Race.Veles };

        /// <summary>
        /// Null until the first read of State; after that the in-memory copy is used and saved, and
        /// it is never read from CognitoService again.
        /// </summary>
        private PlayerState state;

        /// <summary>
        /// Read on first use; a player with nothing saved starts with an empty state.
        /// </summary>
        private PlayerState State
        {
            get
            {
                if (state == null)
                    state = Normalize(Services.CognitoService.GetRefValue<PlayerState>(PlayerSet, StateValue));
                return state;
            }
        }

        public override void Load(Action callback)
        {
            // Reading the property here makes the load from CognitoService happen while the
            // service loads, not later at first use.
            _ = State;
            base.Load(callback);
        }

        public List<Race> GetOwnedRaces()
        {
            return new List<Race>(Array.FindAll(PlayableRaces, RaceOwned));
        }

        /// <summary>
        /// A race with no requirement is owned from the start; the others once unlocked or once
        /// the stats reach the requirement.
        /// </summary>
        public bool RaceOwned(Race race)
        {
            var requirement = RequirementFor(race);
            // Stats are checked live, so a race counts as owned once its requirement is met even
            // before GameFinished adds it to the list.
            return requirement == null || State.races.list.Contains(race) || Reached(requirement);
        }

        public bool HasNick()
        {
            return !string.IsNullOrEmpty(GetNick());
        }

        public string GetNick()
        {
            return Services.CognitoService.GetStringValue(PlayerSet, NickValue);
        }

        public void SetNewNick(string newNick)
        {
            Services.CognitoService.SetPrimitiveValue(PlayerSet, NickValue, newNick);
        }

        /// <summary>
        /// Null when the map has no saved score.
        /// </summary>
        public RankedScoreState GetPersonalBestFor(string mapHash)
        {
            return State.rankedScores.list.Find(s => s.mapHash == mapHash);
        }

        public void ReplaceRankedScore(RankedScoreState newScore, RankedScoreState oldScore)
        {
            var scores = State.rankedScores.list;
            // oldScore may be null when the map had no best; the next line also drops any other
            // entry with the same map hash, so at most one score per map remains.
            scores.Remove(oldScore);
            scores.RemoveAll(s => s.mapHash == newScore.mapHash);
            scores.Add(newScore);
            Save();
        }

        /// <summary>
        /// Counts the game, then unlocks every race whose requirement is now reached.
        /// </summary>
        public void GameFinished(bool playerWon, int powersUsed)
        {
            var stats = State.stats;
            stats.gamesPlayed++;
            if (playerWon)
                stats.gamesWon++;
            stats.powersUsed += powersUsed;

            // Example: a race needing 5 wins, with gamesWon going from 4 to 5 after this win, now
            // passes Reached and is added once, because of the Contains check.
            foreach (var race in PlayableRaces)
            {
                var requirement = RequirementFor(race);
                if (requirement != null && Reached(requirement) && !State.races.list.Contains(race))
                    State.races.list.Add(race);
            }

            Save();
        }

        /// <summary>
        /// Example: "Win 5 games to unlock (2/5)". Empty for an owned race.
        /// </summary>
        public string GetProgressDescriptionFor(Race race)
        {
            if (RaceOwned(race))
                return string.Empty;

            // Not null here, since a race with no requirement is owned and has already returned.
            var requirement = RequirementFor(race);
            int target = requirement.value;
            int progress = Math.Min(StatFor(requirement.type), target);
            switch (requirement.type)
            {
                case RaceRequirementType.GamesWon:
                    return $"Win {target} games to unlock ({progress}/{target})";
                case RaceRequirementType.GamesPlayed:
                    return $"Play {target} games to unlock ({progress}/{target})";
                case RaceRequirementType.PowersUsed:
                    return $"Use race powers {target} times to unlock ({progress}/{target})";
                default:
                    return "Locked";
            }
        }

        private bool Reached(RaceRequirement requirement)
        {
            return StatFor(requirement.type) >= requirement.value;
        }

        private int StatFor(RaceRequirementType type)
        {
            var stats = State.stats;
            switch (type)
            {
                case RaceRequirementType.GamesWon:
                    return stats.gamesWon;
                case RaceRequirementType.GamesPlayed:
                    return stats.gamesPlayed;
                case RaceRequirementType.PowersUsed:
                    return stats.powersUsed;
                default:
                    throw new NotImplementedException(type.ToString());
            }
        }

        /// <summary>
        /// Devana has no requirement: she is owned from the start.
        /// </summary>
        private RaceRequirement RequirementFor(Race race)
        {
            return race == Race.Devana ? null : Settings.GetRequirementFor(race);
        }

        private void Save()
        {
            // The whole state goes into one value, so stats, races and scores are stored together.
            Services.CognitoService.SetRefValue(PlayerSet, StateValue, State);
        }

        private static PlayerState Normalize(PlayerState loaded)
        {
            // Fills any part missing from the loaded state, or all of it when nothing was saved,
            // so the other methods can use the stats and lists without null checks.
            var result = loaded ?? new PlayerState();
            if (result.stats == null)
                result.stats = new Stats();
            if (result.races == null)
                result.races = new RacesList();
            if (result.races.list == null)
                result.races.list = new List<Race>();
            if (result.rankedScores == null)
                result.rankedScores = new RankedScoreStatesList();
            if (result.rankedScores.list == null)
                result.rankedScores.list = new List<RankedScoreState>();
            return result;
        }
    }
}
