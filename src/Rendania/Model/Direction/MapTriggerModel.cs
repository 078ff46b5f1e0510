using System;
using System.Collections.Generic;
using System.Linq;
using Rendania.Services;
using UnityEngine;

namespace Rendania.Model.Direction
{
    /// <summary>
    /// A story trigger of a campaign map, checked by DirectorService on events of its type. Its
    /// condition reads what the event left behind; once met it unregisters and reacts, after delay
    /// seconds: a story popup, the goals popup, city spawn changes, the game's end.
    /// </summary>
    [Serializable]
    public class MapTriggerModel
    {
        public MapTriggerType type;
        /// <summary>The turn reached, the killed unit's id, or at most this many troops or this average morale.</summary>
        public int value;
        /// <summary>Who took the field or used the power; whose units are counted.</summary>
        public Faction faction;
        public Vector2Int field;
        /// <summary>The id of the popup closed.</summary>
        public string popup;

        public float delay;
        public StoryModel story;
        public GoalsModel goals;
        public List<CitySpawnChange> spawnChanges = new List<CitySpawnChange>();
        /// <summary>None: the game goes on.</summary>
        public Faction winner = Faction.None;

        private static IServices Services => MainController.Instance.Services;

        public void Check()
        {
            if (!Met(Services))
                return;

            Services.DirectorService.Unregister(type, this);
            if (delay > 0)
                Services.AsynchService.ExecuteAfter(React, delay);
            else
                React();
        }

        public void StopExecution() => Services.AsynchService.StopExecution(React);

        private bool Met(IServices services) => type switch
        {
            MapTriggerType.NewTurn => services.TurnService.TurnCount >= value,
            MapTriggerType.FieldTaken => services.MapService.LastTransfer.to == faction && new Vector2Int(services.MapService.LastTransfer.x, services.MapService.LastTransfer.y) == field,
            MapTriggerType.PopupClosed => services.DirectoryPopupService.LastClosed == popup,
            MapTriggerType.PowerUsed => services.RacesService.PowersManager.LastPowerUsage.faction == faction,
            MapTriggerType.UnitKilled => services.UnitsService.LastKilled == value,
            MapTriggerType.UnitsMoraleTrigger => services.UnitsService.GetAllUnits(faction).Select(u => u.Morale).DefaultIfEmpty(int.MaxValue).Average() <= value,
            _ => services.UnitsService.GetAllUnits(faction).Sum(u => u.Count) <= value,
        };

        private void React()
        {
            if (!string.IsNullOrEmpty(story?.id))
                Services.DirectoryPopupService.ShowDirectoryPopup(story.id, story.text, story.speaker, story.sprite, new InputLock());
            if (!string.IsNullOrEmpty(goals?.id))
                Services.DirectoryPopupService.ShowGoalsPopup(goals.id, goals.hideAfter, goals.goals, new InputLock());
            spawnChanges.ForEach(Services.CitiesService.ChangeSpawn);
            if (winner != Faction.None)
                Services.FactionService.FinishGame(winner);
        }
    }

    [Serializable]
    public class StoryModel
    {
        public string id, text, speaker;
        public Sprite sprite;
    }

    [Serializable]
    public class GoalsModel
    {
        public string id;
        public float hideAfter;
        public GoalModel[] goals;
    }
}
