/*
 * Keeps the roster of factions in a game: which are active and in what turn order, which are
 * AI-controlled, and each one's origin capital. Factions are added one at a time with SetFaction.
 * Once as many as the map's ActorsCount are in, ActiveFactions is sorted by the map's turn order.
 * When a faction loses, the service decides whether the game is over and reports the result to
 * stats, analytics and the results popup before stopping the game.
 */
using Rendania.Controller;
using Rendania.Model;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Rendania.Services
{
    public class FactionService : Service, IFactionService
    {
        private Dictionary<Faction, IField> origins = new Dictionary<Faction, IField>(new FactionComparer());
        /// <summary>
        /// True means AI-controlled. SetFaction registers a faction as human until SetAs changes
        /// it.
        /// </summary>
        private Dictionary<Faction, bool> actors = new Dictionary<Faction, bool>(new FactionComparer());

        public FactionService()
        {
            ActiveFactions = new List<Faction>();
        }

        public Action<Faction> OnFactionLost { get; set; }
        public List<Faction> ActiveFactions { get; set; }

        public void ClearActors()
        {
            origins.Clear();
            actors.Clear();
            ActiveFactions.Clear();
        }

        private void SetOrder()
        {
            // OrderBy is stable, and a faction missing from TurnsOrder gets index -1 and sorts
            // first.
            ActiveFactions = ActiveFactions.OrderBy(f => Services.MapService.Model.TurnsOrder.IndexOf(f)).ToList();
        }

        public void SetFaction(Faction faction, IField capital)
        {
            actors[faction] = false;
            ActiveFactions.Add(faction);
            SetCapital(faction, capital);

            if (actors.Count == Services.MapService.Model.ActorsCount)
            {
                SetOrder();
            }
        }

        private void SetCapital(Faction faction, IField capital)
        {
            // Neutral gets no origin and no granted capital field.
            if (faction == Faction.Neutral)
                return;
            Services.MapService.GrantField(capital, faction);
            origins[faction] = capital;
        }

        public void SetAs(Faction faction, bool isPlayer)
        {
            actors[faction] = !isPlayer;
        }

        public bool AIControlled(Faction faction)
        {
            // Throws for a faction never registered with SetFaction.
            return actors[faction];
        }

        public bool IsCurrentAI() => AIControlled(Services.TurnService.Current);

        public bool IsOrigin(IField capital)
        {
            // Compares against the origin of the field's current owner.
            return origins[capital.FactionMember.Faction] == capital;
        }

        public IField GetOriginFor(Faction faction)
        {
            return origins[faction];
        }

        public int CountStartingFactions()
        {
            return origins.Count + 1;
        }

        public void FactionLost(Faction faction)
        {
            ActiveFactions.Remove(faction);

            OnFactionLost.Call(faction);

            bool hasHuman = ActiveFactions.Any(f => actors[f] == false);

            // No human faction is left, so the game ends as a loss with Neutral passed as winner.
            if (!hasHuman)
            {
                FinishGame(false, Faction.Neutral);
                return;
            }

            if (ActiveFactions.Count == 2)
            {
                // For example, three active factions with one lost leave two, and the first
                // remaining in turn order is declared winner with playerWon true.
                FinishGame(true, ActiveFactions[0]);
            }
        }

        /// <summary>
        /// Whether the player won is derived from whether the winner is human.
        /// </summary>
        public void FinishGame(Faction winner) => FinishGame(!AIControlled(winner), winner);

        private void FinishGame(bool playerWon, Faction winner)
        {
            // Stats and analytics are updated before the popup appears and the game stops.
            Services.GameStatsService.GameFinished(playerWon);
            Services.AnalyticsService.AnalyzeGameResult(playerWon);

            ShowGameResultsPopup(playerWon, winner);
            Services.Controller.StopGame();
        }

        private void ShowGameResultsPopup(bool playerWon, Faction winner)
        {
            Services.PopupsService.ShowGameResults(playerWon, winner);
        }

        public List<Faction> GetHumanPlayers()
        {
            List<Faction> result = new List<Faction>();
            // Dictionary key order decides the result's order.
            foreach (var faction in actors.Keys)
            {
                if (actors[faction] == false)
                {
                    result.Add(faction);
                }
            }

            return result;
        }
    }

    public struct FactionComparer : IEqualityComparer<Faction>
    {
        public bool Equals(Faction x, Faction y)
        {
            return x == y;
        }

        public int GetHashCode(Faction obj)
        {
            return (int)obj;
        }
    }
}
