using System.Collections.Generic;
using Rendania.Controller;
using Rendania.Model.Direction;
using ScriptableObjects;
using UnityEngine;

namespace Rendania.Model {
   
	[CreateAssetMenu(menuName = "Hex/MapEditor/Map")]
	public class MapModel : SO, IMapModel {
		[HideInInspector]
		public int width;
		[HideInInspector]
		public int height;

		public string displayName;
		public string hash;
		public bool neutralFaction;
		public bool isCampaign;

		public Sprite miniature;
		[HideInInspector]
		public List<Faction> turnsOrder;
		public PowersInfo powersSettings;
		public GameManager gameManager;

		[Space]
		[Header( "DO NOT EDIT ANYTHING BELOW" )]
		public ModelFieldsMap map;
		public CityModelsList cityModels;
		public List<ActorModel> actors = new List<ActorModel>();
		public List<UnitModel> units = new List<UnitModel>();
		public List<CustomElementModel> customElements = new List<CustomElementModel>();
		public List<MapTriggerModel> mapTriggers = new List<MapTriggerModel>();

		public int Width => width;
		public int Height => height;
		public int ActorsCount => actors.Count;

		public string DisplayName => displayName;
		public string Hash => hash;
		public bool IsRanked => !isCampaign;
		public bool IsCampaign => isCampaign;
		public bool NeutralFaction => neutralFaction;
		public Sprite Miniature => miniature;
		public List<ActorModel> Actors => actors;
		public List<Faction> TurnsOrder => turnsOrder;
		public List<CitySpawnChange> CitiesSettings => cityModels.list;
		public PowersInfo PowersSettings => powersSettings;
		public IGameManager GameManager => gameManager;

	} 
}
