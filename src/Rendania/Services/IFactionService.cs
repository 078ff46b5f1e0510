/*
 * Manages which factions are active, which are AI or human, each faction's origin capital, and the
 * end of the game. OnFactionLost is a settable hook keyed by the losing Faction, while FactionLost
 * and FinishGame report a loss or a winner.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services
{
    public interface IFactionService : IService
    {
        Action<Faction> OnFactionLost { get; set; }

        List<Faction> ActiveFactions { get; }

        void ClearActors();

        bool IsCurrentAI();

        bool AIControlled(Faction faction);
        
        bool IsOrigin(IField capital);

        void FinishGame(Faction winner);

        void FactionLost(Faction faction);

        void SetFaction(Faction faction, IField capital);

        void SetAs(Faction faction, bool isPlayer);

        int CountStartingFactions();
        
        IField GetOriginFor(Faction faction);

        List<Faction> GetHumanPlayers();
        
    }
}
