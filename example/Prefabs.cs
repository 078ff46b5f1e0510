using System;
using System.Collections.Generic;
using System.Linq;
using Rendania.AI.Actions;
using Rendania.Controller;
using Rendania.Model;
using Rendania.ScriptableObjects;
using Rendania.View;
using Rendania.View.Popups;
using Rendania.View.Popups.GameResult;
using ScriptableObjects;
using ScriptableObjects.PowerUps;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The prefabs the editor would hold, made in code inside Engine.DefinePrefabs (assets: no
    /// lifecycle, survive scene loads). Popups and screens are registered under the path of their
    /// [Prefab] attribute.
    /// </summary>
    public static class Prefabs
    {
        /// <summary>Number of tutorial prefabs, one per early turn.</summary>
        public const int Tutorials = 3;

        /// <summary>Defines every prefab; returns the controller prefab for the loading scene.</summary>
        public static GameObject Define()
        {
            GameObject controller = null;
            Engine.DefinePrefabs(() =>
            {
                // Before the controller: the tooltip and tutorial data name these prefabs.
                Engine.RegisterResource("Prefabs/ToolTip", ToolTip().gameObject);
                for (int turn = 1; turn <= Tutorials; turn++)
                    Engine.RegisterResource("Prefabs/Tutorials/Turn" + turn, Tutorial(turn).gameObject);
                // Named by the campaign map's data, so registered before the settings read it.
                Engine.RegisterResource("Elements/Bridge", SpriteObject("Bridge").gameObject);
                Engine.RegisterResource("Units/Champion", Unit("Champion").gameObject);
                controller = Controller();
                Register<MenuPopup>(MenuPopup().gameObject);
                Register<Field>(Field().gameObject);
                Register<GameMenuPopup>(GameMenuPopup().gameObject);
                Register<GameResultsPopup>(GameResultsPopup().gameObject);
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
            music.musicSource.loop = music.ambientSource.loop = true;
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
            settings.powerUpsInfo.powerUps.ForEach(p => p.prefab = SpriteObject("PowerUp" + p.type).gameObject);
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
            assets.connectableTerrains = new List<ConnectableTerrainCollection>
            {
                new ConnectableTerrainCollection { type = FieldType.Water, sprites = Make.Sprites("WaterEdge", 64) }
            };

            assets.factionTowns = Make.SpritesPer<Faction>("Town");
            assets.factionCapitals = Make.SpritesPer<Faction>("Capital");
            assets.flags = Make.SpritesPer<Faction>("Flag");
            assets.ribbons = Make.SpritesPer<Faction>("Ribbon");

            assets.avatars = Make.SpritesPer<Race>("Avatar");
            assets.powerIcons = Make.SpritesPer<Race>("Power");
            assets.units = Enum.GetValues<Race>().Select(r => Unit(r + "Unit")).ToList();

            assets.upgradeIcons = Make.Sprites("Upgrade", 3);
            assets.effects = Enum.GetValues<EffectType>().OrderBy(e => (int)e).Select(Effect).ToList();
        }

        /// <summary>The settings popup of the menu: sound, music, battery and tutorial toggles and a close button.</summary>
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
            var tutorials = Make.ToggleWithSound("Tutorials", popup.transform, "Tutorials");
            tutorials.With<TutorialToggle>().toggle = tutorials;
            popup.closeButton = Make.Button("Close", popup.transform, "Close");
            return popup;
        }

        // ---- the game's prefabs ----------------------------------------------------------------

        /// <summary>An object showing a blank placeholder sprite of its name.</summary>
        private static SpriteRenderer SpriteObject(string name, Transform parent = null)
        {
            var renderer = Make.Obj<SpriteRenderer>(name, parent);
            renderer.sprite = Make.Sprite(name);
            return renderer;
        }

        /// <summary>
        /// The object a tap reaches (a 2D collider, as the engine's raycast needs) forwarding its
        /// clicks to the given behaviours and presses and releases to the tooltip trigger; z is its
        /// distance from the camera's side.
        /// </summary>
        private static InputDistributor Collider(Transform parent, float z, ToolTipTrigger held, params HexMB[] clicked)
        {
            var input = Make.Obj<InputDistributor>("Collider", parent);
            input.transform.localPosition = new Vector3(0, 0, z);
            input.pointerClick = clicked.ToList();
            input.pointerDown = new List<HexMB> { held };
            input.pointerUp = new List<HexMB> { held };
            return input;
        }

        /// <summary>A long-press tooltip trigger added to the object, its tooltips read from src/Resources/ToolTips/NAME.json.</summary>
        public static T Tip<T>(Component on, string name) where T : ToolTipTrigger
        {
            var tip = on.With<T>();
            JsonUtility.FromJsonOverwrite(Resources.Load<TextAsset>("ToolTips/" + name).text, tip);
            tip.toBlock ??= new HexButton[0];
            return tip;
        }

        /// <summary>A tooltip: the text its settings give.</summary>
        public static ToolTip ToolTip()
        {
            var tip = Make.Obj<ToolTip>("ToolTip");
            tip.textMesh = Make.Text("Text", tip.transform);
            return tip;
        }

        /// <summary>A turn's tutorial: its text from the texts (key "Tutorial_Turn" + turn) and a close button.</summary>
        public static Tutorial Tutorial(int turn)
        {
            var tutorial = Make.Obj<Tutorial>("Tutorial" + turn);
            Make.KeyText("Text", tutorial.transform, "Tutorial_Turn" + turn);
            tutorial.button = Make.Button("Close", tutorial.transform, "Close");
            return tutorial;
        }

        /// <summary>A board field: sprite, collider, highlight, name, upgrade icon and the six borders.</summary>
        public static Field Field()
        {
            var field = Make.Obj<Field>("Field");
            Make.SetField(field, "cache", field.With<ComponentCache>());
            field.With<Animator>();
            var border = field.With<FieldBorder>();
            var clickable = field.With<ClickableField>();
            var tip = Tip<FieldToolTipTrigger>(field, "Field");
            tip.field = field;
            field.spriteRenderer = SpriteObject("Sprite", field.transform);
            var collider = Collider(field.transform, 0, tip, clickable);
            Make.SetField(clickable, "polygonCollider", collider.With<PolygonCollider2D>());
            SpriteObject("Highlight", field.transform).Inactive();
            field.TextMesh = Make.Obj<TextMeshPro>("Name", field.transform).Inactive();
            field.upgradeIcon = SpriteObject("Upgrade", field.transform).Inactive();
            var borders = Make.Obj("Borders", field.transform);
            SpriteRenderer Border(string name) => SpriteObject(name, borders.transform).Inactive();
            (border.up, border.upRight, border.downRight) = (Border("Up"), Border("UpRight"), Border("DownRight"));
            (border.down, border.downLeft, border.upLeft) = (Border("Down"), Border("DownLeft"), Border("UpLeft"));
            return field;
        }

        /// <summary>
        /// A unit (a race's, or a map's own): the unit's behaviours, a collider nearer the camera than its field's,
        /// a highlight, and the count and morale labels.
        /// </summary>
        public static Unit Unit(string name)
        {
            var unit = Make.Obj<Unit>(name);
            var clickable = unit.With<ClickableUnit>();
            unit.With<FactionMember>();
            unit.With<UnitAnimator>().animator = unit.With<Animator>();
            unit.With<UnitEffectsManager>();
            var tip = Tip<UnitToolTipTrigger>(unit, "Unit");
            tip.unit = unit;
            SpriteObject("Sprite", unit.transform);
            Make.SetField(clickable, "polygonCollider", Collider(unit.transform, -1, tip, clickable).With<PolygonCollider2D>());
            SpriteObject("Highlight", unit.transform).Inactive();
            var ui = Make.Obj<UnitUIAnimator>("Labels", unit.transform);
            ui.unit = unit;
            ui.animator = ui.With<Animator>();
            TextMeshPro Label(string name) => Make.Obj<TextMeshPro>(name, ui.transform);
            (ui.unitsText, ui.moraleText) = (Label("Units"), Label("Morale"));
            (ui.unitsAddText, ui.unitsRemoveText, ui.moraleAddText, ui.moraleRemoveText) =
                (Label("UnitsAdd"), Label("UnitsRemove"), Label("MoraleAdd"), Label("MoraleRemove"));
            return unit;
        }

        public static VisualEffect Effect(EffectType type)
        {
            var effect = Make.Obj<VisualEffect>(type + "Effect");
            effect.type = type;
            effect.animator = effect.With<Animator>();
            return effect;
        }

        /// <summary>The in-game menu: back to the menu, restart, close.</summary>
        public static GameMenuPopup GameMenuPopup()
        {
            var popup = Make.Obj<GameMenuPopup>("GameMenuPopup");
            popup.menuButton = Make.Button("Menu", popup.transform, "Menu");
            popup.restartButton = Make.Button("Restart", popup.transform, "Restart");
            popup.closeButton = Make.Button("Close", popup.transform, "Close");
            return popup;
        }

        /// <summary>
        /// The result popup with a manager per mode on its own object; the ranked one's panels,
        /// nick picker and send toggle start hidden.
        /// </summary>
        public static GameResultsPopup GameResultsPopup()
        {
            var popup = Make.Obj<GameResultsPopup>("GameResultPopup");
            popup.animator = popup.With<Animator>();
            popup.portrait = Make.Image("Portrait", popup.transform);
            popup.resultText = Make.Text("Result", popup.transform);
            popup.button = Make.Button("Close", popup.transform, "Close");
            popup.random = Make.Obj<RandomManager>("Random", popup.transform);
            popup.hotseat = Make.Obj<HotSeatManager>("HotSeat", popup.transform);
            var ranked = Make.Obj<RankedManager>("Ranked", popup.transform);
            popup.ranked = ranked;
            ranked.scoresPanel = Make.Obj("Scores", ranked.transform).Inactive();
            ranked.currentScore = Make.Text("Current", ranked.scoresPanel.transform);
            ranked.personalBestScore = Make.Text("PersonalBest", ranked.scoresPanel.transform);
            ranked.sendingPanel = Make.Obj("Sending", ranked.transform).Inactive();
            ranked.errorPanel = Make.Obj("Error", ranked.transform).Inactive();
            ranked.retryButton = Make.Button("Retry", ranked.transform, "Retry").Inactive();
            ranked.sendToggle = Make.Toggle("Send", ranked.transform, "Send score", true).Inactive();
            ranked.nickPicker = Make.Obj<NickPicker>("NickPicker", ranked.transform).Inactive();
            ranked.nickPicker.inputField = Make.Obj<TMP_InputField>("Nick", ranked.nickPicker.transform);
            ranked.nickPicker.saveButton = Make.Button("Save", ranked.nickPicker.transform, "Save");
            return popup;
        }
    }
}
