/*
 * Owns the map in play: its model, the settable FieldsMap grid, a System.Random, a seed, a hash
 * and descriptive flags. Maps are requested by MapModel or by int seed, and GenerateMap itself
 * takes no arguments. Fields are read by x,y or by Vector2Int. Range checks, granting, takeover,
 * bulk transfer between factions and reach highlighting all act on that grid.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;
using Rendania.Model.Direction;
using UnityEngine;

namespace Rendania.Services
{
    public interface IMapService : IService
    {
        IMapModel Model { get; }

        FieldsMap<IField> Map { get; set; }
        
        System.Random MapRandom { get;  }

        FieldTransfer LastTransfer { get; }
        
        int MapWidth { get; }

        int MapHeight { get; }
        
        bool IsRankedMap { get; }
        
        bool IsCampaignMap { get; }
        
        bool NeutralFaction { get; }

        int MapSeed { get; }
        
        string MapHash { get; }

        string MapName { get; }

        IField GetField(int x, int y);

        IField GetField(Vector2Int field);

        bool InRange(IUnit unit, IField to);
        
        bool InRange(IUnit unit, IUnit to);
        
        void GrantField(IField field, Faction faction);
        
        void TakeoverField(IUnit attackerUnit, IField field);
        
        void TransferAllFields(Faction from, Faction to);

        void HighlightReach(IField unitField, int reach);

        void UnHighlightReach();

        void SetMapRequest(MapModel model);

        void SetRandomMapRequest(int seed);
        
        void GenerateMap();

        List<MapTriggerModel> GetMapTriggers();
    }
}
