/*
 * Owns the map request and the generated field map, and changes field ownership. A request is
 * either a fixed campaign model or the random-map model plus a seed. GenerateMap destroys any
 * previous fields, builds a new map from the request with the matching generator, redraws borders
 * and then signals Services.MapReady. Ownership changes go through TransferField, which also
 * converts empty non-city neighbours, records the last single-field change in LastTransfer and
 * notifies DirectorService. TransferAllFields hands over a whole faction's fields through a
 * separate path.
 */
using System;
using System.Collections.Generic;
using Rendania.Model;
using Rendania.Model.Direction;
using UnityEngine;

namespace Rendania.Services
{
    public class MapService : Service, IMapService
    {
        private MapRequest mapRequest;
        private readonly Transform fieldsParent;

        public Model.IMapModel Model => mapRequest.model;

        public FieldsMap<IField> Map { get; set; }
        public System.Random MapRandom { get; private set; }
        public FieldTransfer LastTransfer { get; private set; }
        
        public int MapWidth => mapRequest.model.Width;
        public int MapHeight => mapRequest.model.Height;
        public bool IsRankedMap => Settings.RankedMaps.Contains(mapRequest.model);
        public bool IsCampaignMap => Settings.CampaignMaps.Contains(mapRequest.model);

        public bool NeutralFaction => mapRequest.model.NeutralFaction;
        public int MapSeed => mapRequest.seed;
        public string MapHash => mapRequest.model.Hash;
        public string MapName => mapRequest.model.DisplayName;


        /// <summary>
        /// Starts with a random-map request whose seed comes from MapRandom. SetRandomMapRequest
        /// then replaces MapRandom with a fresh unseeded instance, so MapRandom is not derived from
        /// MapSeed.
        /// </summary>
        public MapService(Transform fieldsParent)
        {
            this.fieldsParent = fieldsParent;
            MapRandom = new System.Random();
            SetRandomMapRequest(MapRandom.Next());
            LastTransfer = new FieldTransfer();
        }

        public void SetMapRequest(MapModel model)
        {
            mapRequest = new MapRequest(model, false);
            MapRandom = new System.Random();
        }
        
        public void SetRandomMapRequest(int seed)
        {
            mapRequest = new MapRequest(Settings.RandomMapModel, true, seed);
            MapRandom = new System.Random();
        }

        public void GenerateMap()
        {
            // Old fields are destroyed before the null request check, so a missing request leaves
            // the map emptied and then throws.
            if (Map != null)
                ClearFields();
            
            if(mapRequest == null)
                throw new Exception($"Np map request to generate from!");

            Map = GenerateFromRequest();
            RefreshBorders();
            Services.MapReady();
        }

        private FieldsMap<IField> GenerateFromRequest()
        {
            if (!mapRequest.random)
                return new CampaignMapGenerator().GenerateCompleteMap(Services, mapRequest.model, fieldsParent);

            RandomMap chosenRandomMap = Settings.GetRandomMap();
            // Writes the request's seed into the chosen RandomMap object itself, so that object
            // keeps this seed after generation.
            chosenRandomMap.seed = mapRequest.seed;
            return new RandomMapGenerator().GenerateCompleteMap(Settings.RandomMapModel, chosenRandomMap, fieldsParent);
        }
        
        public List<MapTriggerModel> GetMapTriggers()
        {
            return mapRequest.model.mapTriggers;
        }

        public override void OnSceneChange()
        {
            ClearFields();
        }

        /// <summary>
        /// Leaves Map itself in place with an empty fields list, so later calls that walk
        /// Map.fields see no fields rather than null.
        /// </summary>
        private void ClearFields()
        {
            if (Map == null)
                return;
            
            // Every child: the fields and the map's custom elements.
            for (int i = fieldsParent.childCount - 1; i >= 0; i--)
                GameObject.Destroy(fieldsParent.GetChild(i).gameObject);

            Map.fields.Clear();
        }
        
        public bool InRange(IUnit unit, IField to)
        {
            return Services.PathFindingService.InRange(Map, unit.Field, to, unit.Reach);
        }

        public bool InRange(IUnit unit, IUnit to)
        {
            return Services.PathFindingService.InRange(Map, unit.Field, to.Field, unit.Reach);
        }

        /// <summary>
        /// Unlike TakeoverField, this does not report the granted field's own former owner to
        /// RacesService; only converted neighbours are reported, inside TransferField.
        /// </summary>
        public void GrantField(IField field, Faction faction)
        {
            TransferField(field, faction);

            if (field.IsCity())
                Services.CitiesService.CityTaken(field, faction, false);
        }

        /// <summary>
        /// CityCaptured and FactionTakenField read the field's faction before TransferField changes
        /// it, so both see the defender.
        /// </summary>
        public void TakeoverField(IUnit attackerUnit, IField field)
        {
            var attackerFaction = attackerUnit.FactionMember.Faction;

            if (field.IsCity())
                CityCaptured(attackerFaction, attackerUnit, field);
            
            Services.RacesService.FactionTakenField(attackerFaction, field.FactionMember.Faction);
            TransferField(field, attackerFaction);
        }

        private void TransferField(IField field, Faction faction)
        {
            Transfer(field, faction);

            // Neighbours take the new owner only when they are not cities and hold no unit. For
            // example, a captured field with six neighbours, one of them a city and two occupied,
            // converts the other three too.
            foreach (var f in field.nearbyFields)
            {
                if (f.IsCity())
                    continue;

                if (!Services.UnitsService.FieldIsEmpty(f))
                    continue;

                Services.RacesService.FactionTakenField(faction, f.FactionMember.Faction);
                Transfer(f, faction);
            }
               
            RefreshBorders();
        }

        private void Transfer(IField field, Faction faction)
        {
            // LastTransfer is overwritten on every call, so after TransferField it describes the
            // last neighbour converted, or the centre field when none were.
            LastTransfer.Refresh(field.X, field.Y, field.FactionMember.Faction, faction);
            field.FactionMember.Faction = faction;
            Services.DirectorService.FieldTaken();
        }

        private void CityCaptured(Faction attackerFaction, IUnit attackerUnit, IField field)
        {
            var defenderFaction = field.FactionMember.Faction;
            // Attacking a city already owned by the attacker's faction changes nothing here.
            if (attackerFaction == defenderFaction)
                return;

            Services.CitiesService.CityTaken(field, attackerFaction, true);

            ImpactMoraleForCity(attackerUnit, field);
        }

        private void ImpactMoraleForCity(IUnit attackerUnit, IField city)
        { 
            if (city.IsTown())
                Services.MoraleService.TownCaptured(attackerUnit, city.FactionMember.Faction);

            if (city.IsCapital())
                Services.MoraleService.CapitalCaptured(attackerUnit, city.FactionMember.Faction);
        }

        /// <summary>
        /// Uses the Transfer(Faction, IField) overload, which raises CitiesService.OnCityTaken
        /// directly and skips LastTransfer, DirectorService and the neighbour spread.
        /// </summary>
        public void TransferAllFields(Faction from, Faction to)
        {
            foreach (var field in Map.fields)
                if (field.FactionMember.Faction == from) 
                    Transfer(to, field);

            RefreshBorders();
        }

        private void Transfer(Faction to, IField field)
        {
            if (field.IsCity())
                Services.CitiesService.OnCityTaken?.Invoke(field, to, false);

            field.FactionMember.Faction = to;
        }

        private void RefreshBorders()
        {
            foreach (IField field in Map.fields)
                field.FactionMember.DisplayFaction();
        }

        /// <summary>
        /// Supports only reach 1 or 2. The first ring is highlighted if accessible. With reach 2,
        /// only empty first-ring fields with movement cost below 2 extend to the second ring.
        /// </summary>
        public void HighlightReach(IField unitField, int reach)
        {
            if (reach > 2)
                throw new NotImplementedException();

            var highlighted = new List<IField>();
            foreach (var field in unitField.nearbyFields)
            {
                if (!field.Accessible)
                    continue;

                field.Clickable.Highlight();
                
                // With reach 1 or less only the first ring is highlighted. An accessible field
                // costing 2 or more, or holding a unit, is highlighted but does not extend the
                // reach.
                if (reach < 2 || field.MovementCost >= 2)
                    continue;

                if (!Services.UnitsService.FieldIsEmpty(field))
                    continue;

                highlighted.Add(field);
            }

            foreach (var field in highlighted)
            foreach (var nearby in field.nearbyFields)
            {
                if (!nearby.Accessible)
                    continue;

                // First-ring fields in the list are skipped here; other first-ring fields can be
                // highlighted again as neighbours.
                if (highlighted.Contains(nearby))
                    continue;

                nearby.Clickable.Highlight();
            }
        }

        public void UnHighlightReach()
        {
            Map
                .fields
                .ForEach(f => f.Clickable.UnHighlight());
        }

        public IField GetField(int x, int y)
        {
            return Map.GetField(x, y);
        }

        public IField GetField(Vector2Int field)
        {
            return GetField(field.x, field.y);
        }
    }
    
    public class FieldTransfer
    {
        public int x;
        public int y;
        public Faction from;
        public Faction to;

        public void Refresh(int x, int y, Faction from, Faction to)
        {
            this.x = x;
            this.y = y;
            this.from = from;
            this.to = to;
        }
        
        public override string ToString()
        {
            // For example, x 3 and y 5 give "[3.5] " followed by the two faction names joined by "
            // -> ".
            return $"[{x}.{y}] {from} -> {to}";
        }
    }
}

public class MapRequest
{
    public Rendania.Model.MapModel model;
    public int seed;
    public bool random;

    /// <summary>
    /// This constructor leaves seed at 0; SetMapRequest uses it, and GenerateFromRequest ignores
    /// the seed for non-random requests.
    /// </summary>
    public MapRequest(Rendania.Model.MapModel model, bool random)
    {
        this.model = model;
        this.random = random;
    }
    
    public MapRequest(Rendania.Model.MapModel model, bool random, int seed)
    {
        this.model = model;
        this.seed = seed;
        this.random = random;
    }
}
