/*
 * Turn contract: current faction, turn-change callbacks (one receiving two factions), turn count,
 * finishing turns, and per-faction unit usage with moves left.
 */
using System;

namespace Rendania.Services {
    public interface ITurnService : IService 
    {
        Faction Current { get; }
        Action OnNextTurn { get; set; }
        Action<Faction, Faction> FullOnNextTurn { get; set; }

        int TurnCount { get; }

        void FinishTurn();

        bool IsMyTurn(Faction faction);

        void UnitUsed(Faction faction);

        int MovesLeft();
    }
}
