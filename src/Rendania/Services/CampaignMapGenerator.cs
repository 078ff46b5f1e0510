/*
 * Builds a playable map from a saved MapModel. GenerateCompleteMap stores the services, model and
 * parent, then spawns every tile from its saved record, links neighbours, places custom props,
 * assigns each tile's saved faction and loads the saved units, in that order. A unit gets its race
 * from the actor of the same faction, and Neutral units are always of the Neutral race.
 */
using System;
using Rendania.Model;
using UnityEngine;

namespace Rendania.Services
{
    public class CampaignMapGenerator : MapGenerator, ICampaignMapGenerator
    {
        private MapModel model;
        private IServices services;

        public FieldsMap<IField> GenerateCompleteMap(IServices services, MapModel model, Transform parent)
        {
            this.services = services;
            this.model = model;
            this.parent = parent;

            GenerateGrid();
            GrantFields();
            SpawnUnits();

            return grid;
        }

        private void GenerateGrid()
        {
            SetMapSize(model.width, model.height);
            CreateMap();
            CreateCustomElements();
        }

        private void CreateMap()
        {
            grid = new FieldsMap<IField>(Height, Width);
            SpawnFields();
            // Neighbours are linked only after every tile exists, because linking reads other
            // tiles from the grid.
            SetupSurroundingFields();
        }

        protected void SetupSurroundingFields()
        {
            grid.fields.ForEach(SetSurroundingFields);
        }

        protected override void SetupField(IField field, int x, int y)
        {
            // The base SpawnFields calls this for each coordinate, and the model map is indexed by
            // x and y, so its list must be in x-then-y order.
            field.Setup(model.map.GetField(x, y));
        }

        private void CreateCustomElements()
        {
            foreach(var element in model.customElements)
            {
                SpawnCustomElement(element);
            }
        }

        private void SpawnCustomElement(CustomElementModel elementModel)
        {
            var element = GameObject.Instantiate(elementModel.prefab, parent);
            element.transform.localPosition = elementModel.position;
            element.transform.rotation = Quaternion.Euler(elementModel.rotation);
        }

        private void GrantFields()
        {
            for(int i = 0; i < model.map.fields.Count; i++)
            {
                // Relies on the grid and the model list sharing one order: SpawnFields adds tiles
                // x-major and then by y, matching the sorted model list, so index i names the same
                // tile in both.
                grid.fields[i].FactionMember.Faction = model.map.fields[i].faction;
            }
        }

        private void SpawnUnits()
        {
            foreach(var uModel in model.units)
            {
                services.UnitsPoolService.LoadUnit(
                    new UnitSetupCommand(uModel.id, uModel.count, uModel.patrolPath, grid.GetField(uModel.position.x, uModel.position.y), uModel.faction, uModel.customBehaviour),
                    GetRaceFor(uModel),
                    uModel.customPrefab
                );
            }
        }

        private Race GetRaceFor(UnitModel unitModel)
        {
            if(unitModel.faction == Faction.Neutral)
                return Race.Neutral;

            return FindRaceFor(unitModel);
        }

        private Race FindRaceFor(UnitModel unitModel)
        {
            var actorModel = model.actors.Find(a => a.faction == unitModel.faction);

            // A non-neutral unit whose faction has no actor stops map loading with an exception
            // that names the unit's position.
            if(actorModel == null)
                throw new Exception($"Unit on {unitModel.position} is from faction {unitModel.faction} but no such a actor is defined!");

            return actorModel.race;
        }
    }
}
