/*
 * Builds the game's three scenes in code. Register first has Prefabs.Define build every prefab,
 * then registers one builder per SceneLoader index. The loading scene's builder captures the
 * controller prefab that Define returns. Menu and Game each make a canvas, build its screens or
 * parts through the private helpers, and add the managing component (ScreensManager or GameScreen)
 * as the final component, assigning its fields from the parts built above. Screens, optional
 * panels and list rows mostly start inactive; the scripts that own them show them when they have
 * content.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rendania;
using Rendania.Controller;
using Rendania.View;
using Rendania.View.Popups;
using Rendania.View.Popups.Goals;
using Rendania.View.Screens.RankedScreen;
using UnityEngine;
using UnityEngine.UI;

namespace Host
{
    /// <summary>
    /// The scenes of the build settings (indices as SceneLoader's constants), made in code with
    /// only the objects and references the scripts look up.
    /// </summary>
    public static class Scenes
    {
        /// <summary>Number of ranked map tiles and leaderboard rows on the ranked screen.</summary>
        public const int RankedMapSlots = 6;
        /// <summary>
        /// Both slot counts feed Enumerable.Range(1, n) below, so changing them changes how many
        /// tiles or rows exist and how their objects are numbered.
        /// </summary>
        public const int RankingRows = 10;
        /// <summary>Number of map buttons on the campaign screen.</summary>
        public const int CampaignMaps = 5;
        /// <summary>Number of goal rows in the game screen's goals popup.</summary>
        public const int GoalSlots = 3;

        /// <summary>Defines the prefabs and registers every scene builder.</summary>
        public static void Register()
        {
            // Define must run first: the loading scene's builder needs the controller prefab it
            // returns, and the scenes' scripts rely on the resources it registers.
            GameObject controller = Prefabs.Define();
            // A lambda so the parameterless builder can pass the one captured controller prefab
            // into every build of scene 0. Menu and Game need no argument and go in as method
            // groups.
            Engine.RegisterScene(SceneLoader.Loading, () => Loading(controller));
            Engine.RegisterScene(SceneLoader.Menu, Menu);
            Engine.RegisterScene(SceneLoader.Game, Game);
        }

        // ---- scene 0 ---------------------------------------------------------------------------

        public static void Loading(GameObject controllerPrefab)
        {
            // Scene 0 holds nothing but this loader, handed the controller prefab to instantiate.
            var loader = Make.Obj<ControllerLoader>("ControllerLoader");
            loader.controllerPrefab = controllerPrefab;
        }

        // ---- scene 1 ---------------------------------------------------------------------------

        public static void Menu()
        {
            var canvas = Make.Obj<Canvas>("Canvas");

            var graphics = Make.Obj<MenuGraphicReferences>("MenuGraphicReferences", canvas.transform);
            // One icon sprite per Race value, in the enum's order, so the list can be indexed by
            // race.
            graphics.raceIcons = Make.SpritesPer<Race>("Icon");

            // Each screen builder returns its screen already inactive.
            var menuScreen = MenuScreen(canvas.transform);
            var pickScreen = PickScreen(canvas.transform);
            var rankedScreen = RankedScreen(canvas.transform);
            var campaignScreen = CampaignScreen(canvas.transform);

            // Added last: its Awake shows the menu screen once everything above exists.
            var screens = canvas.With<ScreensManager>();
            screens.MenuScreen = menuScreen;
            screens.PickScreen = pickScreen;
            screens.RankedScreen = rankedScreen;
            screens.CampaignScreen = campaignScreen;
        }

        /// <summary>
        /// Five buttons, each wired to its own field; their labels come from the texts through
        /// MenuButton.
        /// </summary>
        private static MenuScreen MenuScreen(Transform parent)
        {
            var screen = Make.Obj<MenuScreen>("MenuScreen", parent).Inactive();
            screen.singlePlayerButton = MenuButton("SinglePlayer", screen.transform);
            screen.hotSeatButton = MenuButton("HotSeat", screen.transform);
            screen.rankedButton = MenuButton("Ranked", screen.transform);
            screen.campaignButton = MenuButton("Campaign", screen.transform);
            screen.settingsButton = MenuButton("Settings", screen.transform);
            return screen;
        }

        /// <summary>A menu button whose label comes from the texts (key "Menu_" + name).</summary>
        private static Button MenuButton(string name, Transform parent)
        {
            // No label argument here, so the button's only label is the keyed text added next,
            // e.g. "Ranked" reads key "Menu_Ranked".
            var button = Make.Button(name, parent);
            Make.KeyText("Label", button.transform, "Menu_" + name);
            return button;
        }

        private static PickScreen PickScreen(Transform parent)
        {
            var screen = Make.Obj<PickScreen>("PickScreen", parent).Inactive();

            var racePicker = Make.Obj<RacePicker>("RacePicker", screen.transform);
            racePicker.scrollRect = racePicker.With<ScrollRect>();
            // The picker's own ScrollRect, on the same object, and its animation time are set
            // before the buttons are added as children.
            racePicker.scrollingAnimTime = 0.5f;
            // List order is also the order the button objects are created in under the picker.
            racePicker.RaceButtons = new List<RaceButton>
            {
                // First: the default pick of a new player, the race owned from the start.
                RaceButton(Race.Devana, racePicker.transform),
                RaceButton(Race.Svarog, racePicker.transform),
                RaceButton(Race.Nyja, racePicker.transform),
                RaceButton(Race.Veles, racePicker.transform),
            };
            screen.racePicker = racePicker;

            var difficulty = Make.Obj<DifficultyPicker>("Difficulty", screen.transform);
            // Four toggles, one field each, all made through ToggleWithSound under the Difficulty
            // object.
            difficulty.easyToggle = Make.ToggleWithSound("Easy", difficulty.transform, "Easy");
            difficulty.mediumToggle = Make.ToggleWithSound("Medium", difficulty.transform, "Medium");
            difficulty.hardToggle = Make.ToggleWithSound("Hard", difficulty.transform, "Hard");
            difficulty.hardcoreToggle = Make.ToggleWithSound("Hardcore", difficulty.transform, "Hardcore");
            screen.difficultyPicker = difficulty;

            var single = Make.Obj<MiddlePannelSingle>("MiddlePannelSingle", screen.transform);
            single.Avatar = Make.Image("Avatar", single.transform);
            single.Desc = Make.Text("Desc", single.transform);
            screen.middlePannelSingle = single;

            var hotSeat = Make.Obj<MiddlePannelHotSeat>("MiddlePannelHotSeat", screen.transform);
            var numbers = Make.Obj<PlayersNumberPicker>("PlayersNumber", hotSeat.transform);
            // One slot per player count offered, 2 to 3 to 4; each slot's number is the value it
            // shows and reports.
            numbers.slots = new List<PlayersNumberSlot>
            {
                PlayersNumberSlot(2, numbers.transform),
                PlayersNumberSlot(3, numbers.transform),
                PlayersNumberSlot(4, numbers.transform),
            };
            hotSeat.playersNumberPicker = numbers;
            // Range(1, 4) gives Player1 to Player4, one slot for each seat up to the largest count
            // above.
            hotSeat.playerSlots = Enumerable.Range(1, 4).Select(i => PlayerSlot("Player" + i, hotSeat.transform)).ToList();
            screen.middlePannelHotSeat = hotSeat;

            var play = Make.Obj<PlayButton>("Play", screen.transform);
            play.button = play.With<Button>();
            // One TextMeshPro component serves as both the button's text and the screen's
            // playButtonText, so a change made through either is seen through both.
            play.text = Make.Text("Label", play.transform, "Play");
            screen.playButton = play;
            screen.playButtonText = play.text;

            screen.backButton = Make.Button("Back", screen.transform, "Back");
            return screen;
        }

        private static RaceButton RaceButton(Race race, Transform parent)
        {
            // The enum name names the object and its Name label, e.g. Race.Nyja gives an object
            // "Nyja" showing "Nyja".
            var raceButton = Make.Obj<RaceButton>(race.ToString(), parent);
            raceButton.race = race;
            raceButton.button = raceButton.With<Button>();
            raceButton.animator = raceButton.With<Animator>();
            Make.Text("Name", raceButton.transform, race.ToString());
            raceButton.priceText = Make.Text("Price", raceButton.transform);
            // The locked label starts hidden; the price text has no initial content.
            raceButton.lockedText = Make.Text("Locked", raceButton.transform).Inactive();
            return raceButton;
        }

        private static PlayersNumberSlot PlayersNumberSlot(int number, Transform parent)
        {
            // The number is kept in the slot and shown as its label, e.g. 3 gives object
            // "Players3" labelled "3".
            var slot = Make.Obj<PlayersNumberSlot>("Players" + number, parent);
            slot.number = number;
            slot.button = slot.With<Button>();
            slot.animator = slot.With<Animator>();
            Make.Text("Label", slot.transform, number.ToString());
            return slot;
        }

        private static PlayerSlot PlayerSlot(string name, Transform parent)
        {
            var slot = Make.Obj<PlayerSlot>(name, parent);
            slot.button = slot.With<Button>();
            slot.animator = slot.With<Animator>();
            slot.icon = Make.Image("Icon", slot.transform);
            return slot;
        }

        private static RankedScreen RankedScreen(Transform parent)
        {
            var screen = Make.Obj<RankedScreen>("RankedScreen", parent).Inactive();

            var maps = Make.Obj("Maps", screen.transform);
            // Range(1, 6) makes Map1 to Map6 under a shared "Maps" parent; array index 0 holds
            // Map1.
            screen.slots = Enumerable.Range(1, RankedMapSlots).Select(i => RankedMapSlot("Map" + i, maps.transform)).ToArray();

            // The leaderboard starts hidden while the description panel prompts for a map pick.
            screen.ranking = RankingWindow(screen.transform).Inactive();
            screen.descPanel = Make.Obj("Desc", screen.transform);
            Make.Text("Label", screen.descPanel.transform, "Pick a map to see its best scores.");

            // These two use ButtonWithSound; the menu screen's buttons are made with plain
            // Make.Button.
            screen.playButton = Make.ButtonWithSound("Play", screen.transform, "Play");
            screen.backButton = Make.ButtonWithSound("Back", screen.transform, "Back");
            return screen;
        }

        /// <summary>A map tile; inactive until the screen sets it up with a map.</summary>
        private static RankedMapSlot RankedMapSlot(string name, Transform parent)
        {
            var slot = Make.Obj<RankedMapSlot>(name, parent).Inactive();
            slot.button = slot.With<Button>();
            // The ButtonSound is pointed at the tile's own button.
            slot.With<ButtonSound>().button = slot.button;
            slot.mapMiniature = Make.Image("Miniature", slot.transform);
            slot.mapName = Make.Text("Name", slot.transform);
            slot.players = Make.Text("Players", slot.transform);
            slot.raceLocked = Make.Text("Locked", slot.transform, "Race locked").Inactive();
            return slot;
        }

        /// <summary>
        /// The leaderboard. Rows come after two other children: a row's place is its sibling index
        /// minus one, so the first row shows place 1.
        /// </summary>
        private static RankingWindow RankingWindow(Transform parent)
        {
            var window = Make.Obj<RankingWindow>("Ranking", parent);
            // MapName is child 0 and Header child 1, so Row1 lands at sibling index 2 and shows
            // place 2 − 1 = 1; Row10 sits at index 11 and shows place 10.
            window.mapNameText = Make.Text("MapName", window.transform);
            Make.Text("Header", window.transform, "Best scores");
            window.slots = Enumerable.Range(1, RankingRows).Select(i => RankingSlot("Row" + i, window.transform)).ToArray();
            // The loading and error panels are added after the rows, so the rows keep sibling
            // indices 2 to 11 and their places stay right.
            window.loadingPanel = Make.Obj("Loading", window.transform).Inactive();
            Make.Text("Label", window.loadingPanel.transform, "Loading...");
            window.errorPanel = Make.Obj("Error", window.transform).Inactive();
            Make.Text("Label", window.errorPanel.transform, "Couldn't load the scores.");
            return window;
        }

        private static RankingSlot RankingSlot(string name, Transform parent)
        {
            // Each row starts inactive and has five parts: place, race image, flag image, player
            // name and score.
            var row = Make.Obj<RankingSlot>(name, parent).Inactive();
            row.place = Make.Text("Place", row.transform);
            row.race = Make.Image("Race", row.transform);
            row.flag = Make.Image("Flag", row.transform);
            row.playerName = Make.Text("Player", row.transform);
            row.score = Make.Text("Score", row.transform);
            return row;
        }

        private static CampaignScreen CampaignScreen(Transform parent)
        {
            var screen = Make.Obj<CampaignScreen>("CampaignScreen", parent).Inactive();
            var maps = Make.Obj("Maps", screen.transform);
            // Buttons Map1 to Map5, labelled "Map 1" to "Map 5"; array index i − 1 holds map i.
            screen.mapButtons = Enumerable.Range(1, CampaignMaps)
                .Select(i => Make.Button("Map" + i, maps.transform, "Map " + i)).ToArray();
            screen.backButton = Make.Button("Back", screen.transform, "Back");
            return screen;
        }

        // ---- scene 2 ---------------------------------------------------------------------------

        /// <summary>
        /// The game canvas: GameScreen and its parts. Popups open under it; the board itself lives
        /// under the controller's map parent.
        /// </summary>
        public static void Game()
        {
            var canvas = Make.Obj<Canvas>("Canvas");
            // The parent that on-screen tooltips are placed under.
            Make.Obj<CanvasSpaceToolTipsParent>("ToolTips", canvas.transform);
            var blocker = Make.Obj<InputBlocker>("InputBlocker", canvas.transform);
            // The blocker's blend is an Image on the blocker's own object.
            blocker.blend = blocker.With<Image>();

            var banner = Make.Obj<InfoBanner>("InfoBanner", canvas.transform).Inactive();
            banner.text = Make.Text("Text", banner.transform);

            // Hidden until GameStarted sets it up (shown when the map allows powers).
            var power = Make.Obj<RacesPowerButton>("PowerButton", canvas.transform).Inactive();
            // power.button is a HexButton, which is why the cast below is needed to fill toBlock.
            power.button = power.With<HexButton>();
            // A long press shows the race's power tooltip; the release after it doesn't use the power.
            var trigger = Prefabs.Tip<PowerButtonTrigger>(power, "PowerButton");
            // Overwrites whatever toBlock the PowerButton tooltip data set, so only this button is
            // blocked after a long press.
            trigger.toBlock = new[] { (HexButton)power.button };
            var input = power.With<InputDistributor>();
            (input.pointerClick, input.pointerDown, input.pointerUp) = (new List<HexMB>(), new List<HexMB> { trigger }, new List<HexMB> { trigger });
            power.animator = power.With<Animator>();
            power.powerIcon = Make.Image("Icon", power.transform);
            power.countText = Make.Text("Charges", power.transform);
            power.progressBar = Make.Obj<ProgressBar>("Progress", power.transform);
            // The bar's fill is the transform of its own "Fill" child.
            power.progressBar.fill = Make.Obj("Fill", power.progressBar.transform).transform;

            var directory = Make.Obj<DirectoryPopup>("DirectoryPopup", canvas.transform);
            directory.animator = directory.With<Animator>();
            directory.speaker = Make.Image("Speaker", directory.transform);
            directory.nameText = Make.Text("Name", directory.transform);
            directory.contentText = Make.Text("Content", directory.transform);
            directory.button = Make.Button("Close", directory.transform, "Close");

            var goals = Make.Obj<GoalsPopup>("GoalsPopup", canvas.transform);
            goals.animator = goals.With<Animator>();
            goals.content = Make.Obj("Content", goals.transform).Inactive();
            // The goal rows go under the inactive content object, so they stay hidden until it is
            // shown, and each also starts inactive itself.
            goals.slots = Enumerable.Range(1, GoalSlots).Select(i => GoalSlot("Goal" + i, goals.content.transform)).ToArray();
            goals.button = Make.Button("Close", goals.transform, "Close");

            // Added last: its Awake registers the canvas and wires the menu button.
            var screen = canvas.With<GameScreen>();
            screen.infoBanner = banner;
            screen.powerButton = power;
            screen.inputBlocker = blocker;
            screen.directoryPopup = directory;
            screen.goalsPopup = goals;
            // The menu button sits directly on the canvas, beside the popups rather than inside
            // one.
            screen.menuButton = Make.Button("Menu", canvas.transform, "Menu");
        }

        private static GoalSlot GoalSlot(string name, Transform parent)
        {
            // Inactive until a goal is set on it; the text and animator are its only parts.
            var slot = Make.Obj<GoalSlot>(name, parent).Inactive();
            slot.animator = slot.With<Animator>();
            slot.textMesh = Make.Text("Text", slot.transform);
            return slot;
        }
    }
}
