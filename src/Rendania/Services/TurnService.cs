/*
 * Runs the turn cycle over the factions in FactionService.ActiveFactions. A turn ends when
 * UnitUsed reaches the move limit or the faction has no unused units left. FinishTurn then spawns
 * city units, disables the finished faction, advances Current, and after the settings delay asks
 * GamePlayService to show the new turn. Once the camera callback fires, NextTurn waits one frame,
 * enables the new faction's units and raises the turn events. It then hands the turn to the AI or
 * skips a faction that has no units. prev and Current are shared across these steps, so
 * ShowNewTurn sees both.
 */
using Rendania.Model;
using Rendania.Services;
using System;
using UniRx;
using UnityEngine;

namespace Rendania.Services
{
    public class TurnService : Service, ITurnService
    {
        /// <summary>
        /// Moves spent in the current turn; reset whenever Current changes.
        /// </summary>
        private int currentMoves;
        /// <summary>
        /// Faction whose turn just ended; None before the first turn.
        /// </summary>
        private Faction prev;

        public Faction Current { get; private set; }
        public Action OnNextTurn { get; set; }
        public Action<Faction, Faction> FullOnNextTurn { get; set; }
        public int TurnCount { get; private set; }

        public override void OnGameStart()
        {
            TurnCount = 1;
            currentMoves = 0;
            prev = Faction.None;
            // Play starts with the first active faction; an empty ActiveFactions list would throw
            // here.
            Current = Services.FactionService.ActiveFactions[0];

            Services.GamePlayService.ShowNewTurn(prev, Current, CameraPlacedForNewTurn);
        }

        public override void OnGameEnd()
        {
            Current = Faction.None;
            // Cancels a pending delayed StartNextTurn so no turn starts after the game ends.
            Services.AsynchService.StopExecution(StartNextTurn);
        }

        public bool IsMyTurn(Faction faction)
        {
            return faction == Current;
        }

        public void FinishTurn()
        {
            // Reinforcements spawn at the end of the owner's own turn, before its units are
            // disabled.
            Services.CitiesService.SpawnUnitsFor(Current);
            Services.UnitsService.DisableUnits(Current);

            prev = Current;
            // TurnCount goes up once per round: when play wraps back to the first active faction.
            if (GetNextFaction() == Services.FactionService.ActiveFactions[0])
            {
                TurnCount++;
            }
            Current = GetNextFaction();
            currentMoves = 0;

            Services.AsynchService.ExecuteAfter(StartNextTurn, Settings.NextTurnDelay);
        }

        private void StartNextTurn()
        {
            Services.GamePlayService.ShowNewTurn(prev, Current, CameraPlacedForNewTurn);
        }

        private void CameraPlacedForNewTurn()
        {
            // The turn begins one frame after the camera is placed.
            Services.RXService.TimerFrame(1).Subscribe(l => NextTurn());
        }

        private void NextTurn()
        {
            Services.UnitsService.EnableUnits(Current);
            NextTurnEvent(prev, Current);

            // A faction without units finishes at once, which schedules the next faction after the
            // usual delay.
            if (Services.UnitsService.GetAllUnits(Current).Count == 0)
            {
                FinishTurn();
                return;
            }

            if (Services.FactionService.AIControlled(Current))
            {
                Services.AIService.ExecuteTurn(Current);
            }
        }

        private void NextTurnEvent(Faction prev, Faction current)
        {
            if (OnNextTurn != null)
            {
                OnNextTurn();
            }

            if (FullOnNextTurn != null)
            {
                FullOnNextTurn(prev, current);
            }
        }

        private Faction GetNextFaction()
        {
            var factions = Services.FactionService.ActiveFactions;
            var currentIndex = factions.IndexOf(Current);
            // Wraps from the last index to 0: with three factions, index 2 goes to 0. A Current
            // missing from the list gives index -1, and so the first faction.
            return factions[currentIndex < factions.Count - 1 ? currentIndex + 1 : 0];
        }

        public void UnitUsed(Faction faction)
        {
            // Moves reported after the game has ended are ignored.
            if (Current == Faction.None)
            {
                return;
            }

            if (faction != Current)
            {
                Log.Error("Registering move for: " + faction + ", while current is: " + Current);
                return;
            }

            currentMoves++;

            if (currentMoves >= GetMaxMoves() || Services.UnitsService.UnusedUnits(faction) <= 0)
            {
                FinishTurn();
            }
        }

        public int MovesLeft()
        {
            // The smaller of moves left and unused units: 2 moves left with 1 unused unit gives 1.
            return Mathf.Min(GetMaxMoves() - currentMoves, Services.UnitsService.UnusedUnits(Current));
        }

        private int GetMaxMoves()
        {
            // Each knocked-out faction adds moves: base 3, 1 per lost player, 4 starting and 2
            // active gives 3 + 1 × 2 = 5.
            return Settings.BaseMoves + Settings.MovesPerLostPlayer * (Services.FactionService.CountStartingFactions() - Services.FactionService.ActiveFactions.Count);
        }


    }
}
