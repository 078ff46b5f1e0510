/*
 * Abstract base for game manager assets, which registers factions from the map model and starts a
 * game. SetUpActors clears earlier actors and registers each map actor with its capital, race and
 * human flag. It then adds the neutral faction. StartGame defers the real start by a tenth of a
 * second through the async service.
 */
using System;
using Rendania.Model;
using Rendania.Services;
using Rendania.View;
using UnityEngine;
using Random = UnityEngine.Random;

namespace Rendania.Controller
{

    public abstract class GameManager : SO, IGameManager
    {
        protected IMapModel MapModel => Services.MapService.Model;

        public abstract void OnGameEnd();
        public abstract void OnGameStart();
        public abstract void OnMapReady();

        protected void SetUpActors()
        {
            Services.FactionService.ClearActors();
            // A map with no actors throws here, after the previous actors have already been
            // cleared.
            if (MapModel.ActorsCount == 0)
            {
                throw new Exception("Map has no players set! Add them via editor in section [Actors]");
            }
            foreach (var actor in MapModel.Actors)
            {
                SetActor(actor.faction, actor.race, actor.isPlayer, actor.origin);
            }
            // Neutral is added after the map actors, as a non-player faction with the neutral race
            // and the field at (0, 0) as its capital.
            SetActor(Faction.Neutral, Race.Neutral, false, new Vector2Int(0, 0));
        }

        private void SetActor(Faction faction, Race race, bool isPlayer, Vector2Int origin)
        {
            // The capital is the map field at the actor's origin coordinates.
            Services.FactionService.SetFaction(faction, GetCapital(origin));
            Services.FactionService.SetAs(faction, isPlayer);
            Services.RacesService.SetRace(faction, race);
        }

        private IField GetCapital(Vector2Int field) => Services.MapService.Map.GetField(field.x, field.y);


        protected void StartGame()
        {
            // ExecuteStartGame runs 0.1 seconds later, not within this call.
            Services.AsynchService.ExecuteAfter(ExecuteStartGame, .1f);
        }

        protected void ExecuteStartGame()
        {
            // Services start before the game canvas is told the game has begun.
            Services.GameStart();
            Services.Controller.GameCanvas.GameStarted();
        }
    }
}
