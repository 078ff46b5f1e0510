/*
 * Read-only description of a map: size, actors and their count, display name, hash,
 * ranked/campaign/neutral flags, power settings, turn order, city spawn changes and a miniature
 * sprite. It also exposes an IGameManager, which ties the map to that interface's lifecycle hooks.
 */
using System.Collections.Generic;
using Rendania.Controller;
using ScriptableObjects;
using UnityEngine;

namespace Rendania.Model
{
    public interface IMapModel
    {
        int Width { get; }
        
        int Height { get; }

        int ActorsCount { get; }

        string DisplayName { get; }
        
        string Hash { get; }

        bool IsRanked { get; }
        
        bool IsCampaign { get; }
        
        bool NeutralFaction { get; }

        PowersInfo PowersSettings { get; }
        
        IGameManager GameManager { get; }

        List<ActorModel> Actors { get; }
        
        List<Faction> TurnsOrder { get; }

        List<CitySpawnChange> CitiesSettings { get; }
        
        Sprite Miniature { get; }
        
        
    }
}
