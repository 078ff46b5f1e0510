/*
 * Routes game events to scripted map triggers. When the map is ready, its triggers are grouped by
 * type. At game start the service subscribes to turn, power and morale events, and other services
 * call its public methods for field captures, kills, closed popups and unit count changes. Each
 * event checks every trigger of the matching type, but only while the game is on. Triggers can
 * remove themselves through Unregister, and at game end the service unsubscribes and stops every
 * map trigger.
 */
using Rendania.Model.Direction;
using System.Collections.Generic;

namespace Rendania.Services
{
    public class DirectorService : Service, IDirectorService
    {
        private Dictionary<MapTriggerType, List<MapTriggerModel>> triggers = new Dictionary<MapTriggerType, List<MapTriggerModel>>(new MapTriggerComparer());

        public DirectorService()
        {
        }

        public override void OnMapReady()
        {
            // Cleared so that a new map does not keep the previous map's triggers.
            triggers.Clear();
            FillTriggers();
        }

        private void FillTriggers()
        {
            foreach (var trigger in Services.MapService.GetMapTriggers())
            {
                if (!triggers.ContainsKey(trigger.type))
                {
                    triggers.Add(trigger.type, new List<MapTriggerModel>());
                }
                triggers[trigger.type].Add(trigger);
            }
        }

        public override void OnGameStart()
        {
            Services.TurnService.OnNextTurn += OnNewTurn;
            Services.RacesService.PowersManager.OnPowerUsed += OnPowerUsed;
            Services.MoraleService.MoraleChanged += this.MoraleChanged;
        }

        public override void OnGameEnd()
        {
            Services.TurnService.OnNextTurn -= OnNewTurn;
            Services.RacesService.PowersManager.OnPowerUsed -= OnPowerUsed;
            Services.MoraleService.MoraleChanged -= this.MoraleChanged;

            // Stops every trigger the map reports, including ones already unregistered.
            foreach (var trigger in Services.MapService.GetMapTriggers())
            {
                trigger.StopExecution();
            }
        }

        public void OnNewTurn()
        {
            CheckFor(MapTriggerType.NewTurn);
        }

        public void OnPowerUsed()
        {
            CheckFor(MapTriggerType.PowerUsed);
        }

        public void FieldTaken()
        {
            CheckFor(MapTriggerType.FieldTaken);
        }

        public void UnitKilled()
        {
            // A kill checks both types, UnitKilled first and then UnitsCountTrigger.
            CheckFor(MapTriggerType.UnitKilled);
            CheckFor(MapTriggerType.UnitsCountTrigger);
        }

        public void PopupClosed()
        {
            CheckFor(MapTriggerType.PopupClosed);
        }

        public void MoraleChanged()
        {
            CheckFor(MapTriggerType.UnitsMoraleTrigger);
        }

        public void UnitsCountChanged()
        {
            CheckFor(MapTriggerType.UnitsCountTrigger);
        }

        private void CheckFor(MapTriggerType type)
        {
            // Events that arrive while GamePlayService reports no running game are dropped.
            if (!Services.GamePlayService.IsGameOn)
            {
                return;
            }

            if (triggers.ContainsKey(type))
            {
                // A copy is walked, so a trigger that unregisters itself during Check does not make
                // the next one be skipped.
                var toCheck = new List<MapTriggerModel>(triggers[type]);
                for (int i = 0; i < toCheck.Count; i++)
                {
                    toCheck[i].Check();
                }
            }
        }

        public void Unregister(MapTriggerType type, MapTriggerModel trigger)
        {
            // Throws if no trigger of this type was ever registered. Removing a trigger that is
            // already gone does nothing.
            triggers[type].Remove(trigger);
        }
    }
}
