using System.Collections.Generic;
using Rendania.AI.Actions;
using Rendania.Controller;
using Rendania.Model;
using Rendania.ScriptableObjects;
using Rendania.View;
using ScriptableObjects;
using ScriptableObjects.PowerUps;
using UnityEngine;

namespace Host
{
    /// <summary>
    /// The prefabs the editor would hold, made in code inside Engine.DefinePrefabs (assets: no
    /// lifecycle, survive scene loads). Popups and screens are registered under the path of their
    /// [Prefab] attribute.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>Defines every prefab; returns the controller prefab for the loading scene.</summary>
        public static GameObject Define()
        {
            GameObject controller = null;
            Engine.DefinePrefabs(() =>
            {
                controller = Controller();
                Register<MenuPopup>(MenuPopup().gameObject);
            });
            return controller;
        }

        private static void Register<T>(GameObject prefab)
        {
            Engine.RegisterResource(PrefabAttribute.PrefabPath<T>(), prefab);
        }

        /// <summary>
        /// The persistent controller: MainController + ControllerReferences and the objects they
        /// reference, plus the "Map/Units", "Map/Fields", "Map/Effects" parents.
        /// </summary>
        public static GameObject Controller()
        {
            var root = Make.Obj("Controller");
            root.AddComponent<MainController>();
            var refs = root.AddComponent<ControllerReferences>();

            var settings = Make.Obj<Settings>("GameSettings", root.transform);
            SettingsAssets(settings);

            var cameraManager = Make.Obj<CameraManager>("CameraHolder", root.transform);
            var camera = Make.Obj<Camera>("MainCamera", cameraManager.transform);

            var sounds = Make.Obj<SoundsManager>("Sounds", root.transform);
            var buttonSource = sounds.With<AudioSource>();
            var music = Make.Obj<MusicManager>("Music", sounds.transform);
            music.musicSource = music.With<AudioSource>();
            music.ambientSource = Make.Obj<AudioSource>("Ambient", sounds.transform);
            Make.SetField(sounds, "musicManager", music);
            Make.SetField(sounds, "buttonAudioSource", buttonSource);

            var sceneLoader = Make.Obj<SceneLoader>("SceneLoader", root.transform);
            sceneLoader.sceneLoaderCanvas = Make.Obj<Canvas>("LoadingCanvas", sceneLoader.transform);
            Make.Text("Label", sceneLoader.sceneLoaderCanvas.transform, "Loading...");

            // The map parent: the board's fields, units and effects live under it; drags on the
            // board reach the camera mover on it.
            var map = Make.Obj("Map", root.transform);
            Make.Obj("Units", map.transform);
            Make.Obj("Fields", map.transform);
            Make.Obj("Effects", map.transform);
            var mover = map.AddComponent<CameraMover>();
            mover.mainCamera = camera;
            mover.cameraHolder = cameraManager.transform;
            mover.enabled = false;
            cameraManager.mover = mover;
            var mapView = map.AddComponent<MapView>();
            mapView.cameraMover = mover;
            sceneLoader.mapParent = map;

            var assets = Make.Obj<AssetsReferences>("AssetsReferences", root.transform);
            AssetsReferences(assets);

            refs.settings = settings;
            refs.cameraManager = cameraManager;
            refs.soundsManager = sounds;
            refs.mainCamera = camera;
            refs.sceneLoader = sceneLoader;
            refs.mapView = mapView;
            refs.assetsReferences = assets;
            return root;
        }

        /// <summary>
        /// The design-data assets: each from its data file in the game's Resources folder when
        /// there is one, else a new instance with the class's own values.
        /// </summary>
        private static void SettingsAssets(Settings settings)
        {
            settings.mapInfo = Make.Asset<MapInfo>("Maps/RandomMap", "MapInfo");
            settings.rankedMaps = Make.Asset<MapsCollection>("Maps/RankedMaps", "RankedMaps");
            settings.campaignMaps = Make.Asset<MapsCollection>("Maps/CampaignMaps", "CampaignMaps");
            settings.AIPlayerBehavior = Make.Asset<AIBehaviour>("AI/PlayerBehaviour", "PlayerBehaviour");
            settings.AINeutralBehavior = Make.Asset<AIBehaviour>("AI/NeutralBehaviour", "NeutralBehaviour");
            settings.AIPowers = Make.Asset<AIPowers>("AI/AIPowers", "AIPowers");
            settings.unitInfo = Make.Asset<UnitInfo>("UnitInfo");
            settings.cityInfo = Make.Asset<CityInfo>("CityInfo");
            settings.moraleInfo = Make.Asset<MoraleInfo>("MoraleInfo");
            settings.powersInfo = Make.Asset<PowersInfo>("PowersInfo");
            settings.cameraInfo = Make.Asset<CameraInfo>("CameraInfo");
            settings.powerUpsInfo = Make.Asset<PowerUpsInfo>("PowerUpsInfo");
            settings.difficultyInfo = Make.Asset<DifficultyInfo>("DifficultyInfo");
            settings.citiesNames = Make.Asset<CitiesNames>("CitiesNames");
            settings.neutralRaceInfo = Make.Asset<NeutralRaceInfo>("NeutralRaceInfo");
            settings.factionsInfo = Make.Asset<FactionsInfo>("FactionsInfo");
            settings.gameplayInfo = Make.Asset<GameplayInfo>("GameplayInfo");
            settings.tutorialsInfo = Make.Asset<TutorialsInfo>("TutorialsInfo");
            settings.soundInfo = Make.Asset<SoundInfo>("SoundInfo");
            settings.applicationInfo = Make.Asset<ApplicationInfo>("ApplicationInfo");
            settings.tipsInfo = Make.Asset<TipsInfo>("TipsInfo");
            settings.racesInfo = Make.Asset<RacesInfo>("RacesInfo");
            // Any asset field added later is filled the same way, by its field or type name.
            Make.RemainingAssets(settings);
        }

        /// <summary>
        /// Blank placeholder sprites: a few per terrain kind for the random picks, one per faction
        /// or race where the lists are indexed by those enums. The connectable terrain sets and the
        /// unit and effect prefabs come with the game scene's prefabs.
        /// </summary>
        private static void AssetsReferences(AssetsReferences assets)
        {
            assets.terrains = Make.Sprites("Grass", 3);
            assets.waters = Make.Sprites("Water", 3);
            assets.mountains = Make.Sprites("Mountain", 3);
            assets.forests = Make.Sprites("Forest", 3);
            assets.snows = Make.Sprites("Snow", 3);
            assets.towns = Make.Sprites("Town", 3);
            assets.capitals = Make.Sprites("Capital", 3);
            assets.connectableTerrains = new List<ConnectableTerrainCollection>();

            assets.factionTowns = Make.SpritesPer<Faction>("Town");
            assets.factionCapitals = Make.SpritesPer<Faction>("Capital");
            assets.flags = Make.SpritesPer<Faction>("Flag");
            assets.ribbons = Make.SpritesPer<Faction>("Ribbon");

            assets.avatars = Make.SpritesPer<Race>("Avatar");
            assets.powerIcons = Make.SpritesPer<Race>("Power");
            assets.units = new List<Unit>();

            assets.upgradeIcons = Make.Sprites("Upgrade", 3);
            assets.effects = new List<VisualEffect>();
        }

        /// <summary>The settings popup of the menu: sound, music and battery toggles and a close button.</summary>
        public static MenuPopup MenuPopup()
        {
            var popup = Make.Obj<MenuPopup>("MenuPopup");
            Make.Text("Title", popup.transform, "Settings");
            var sound = Make.ToggleWithSound("Sound", popup.transform, "Sound", true);
            sound.With<Rendania.View.SoundToggle>().toggle = sound;
            var music = Make.ToggleWithSound("Music", popup.transform, "Music", true);
            music.With<MusicToggle>().toggle = music;
            var battery = Make.ToggleWithSound("SaveBattery", popup.transform, "Save battery");
            battery.With<SaveBatteryToggle>().toggle = battery;
            popup.closeButton = Make.Button("Close", popup.transform, "Close");
            return popup;
        }
    }
}
