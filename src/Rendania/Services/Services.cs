/*
 * Builds every game service, registers each in a list, and passes lifecycle events on to them.
 * CreateServices must run first: it publishes this container through Service.Creating so each
 * constructor can reach the services made before it, then clears it. Init hands a copy of the list
 * to a ServicesLoader. MapReady, GameStart, GameEnd and SceneChange call the matching hook on
 * every service in list order, then invoke the public action of the same name, and Destroy calls
 * only the services' hook.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// Holds every service. Lifecycle hooks reach the services in creation order, then the
    /// matching On* action.
    /// </summary>
    public class Services : IServices
    {
        /// <summary>
        /// Filled only by Add, in the order of CreateServices; every lifecycle hook follows that
        /// order.
        /// </summary>
        private readonly List<IService> services = new List<IService>();

        /// <summary>
        /// Multicast callbacks for view code outside the services (MapView adds its handler with
        /// +=); each runs after all services have handled the same event.
        /// </summary>
        public Action OnMapReady { get; set; }
        public Action OnGameStart { get; set; }
        public Action OnGameEnd { get; set; }
        public Action OnSceneChange { get; set; }

        public IController Controller { get; private set; }

        // No implementation exists for these; nothing calls them.
        public ITimeService TimeService => null;
        public IStorageService StorageService => null;
        public IErrorHandlerService ErrorHandlerService => null;

        /// <summary>
        /// Each of these is assigned once in CreateServices and is null until then.
        /// </summary>
        public IRXService RXService { get; private set; }
        public IAssetsService AssetsService { get; private set; }
        public ICognitoService CognitoService { get; private set; }
        public IPathFindingService PathFindingService { get; private set; }
        public ISelectorService SelectorService { get; private set; }
        public IMapService MapService { get; private set; }
        public IUnitsService UnitsService { get; private set; }
        public ICitiesService CitiesService { get; private set; }
        public IFactionService FactionService { get; private set; }
        public ITurnService TurnService { get; private set; }
        public AI.IAIService AIService { get; private set; }
        public IPrefabsService PrefabsService { get; private set; }
        public IMoraleService MoraleService { get; private set; }
        public IPopupsService PopupsService { get; private set; }
        public IGamePlayService GamePlayService { get; private set; }
        public IRacesService RacesService { get; private set; }
        public IPlayerStateService PlayerStateService { get; private set; }
        public IPowerUpsService PowerUpsService { get; private set; }
        public IGamePlaySettingsService GamePlaySettingsService { get; private set; }
        public ITextsService TextsService { get; private set; }
        public IUnitsPoolService UnitsPoolService { get; private set; }
        public IEffectsPoolService EffectsPoolService { get; private set; }
        public IEdgeGeneratorService EdgeGeneratorService { get; private set; }
        public INeutralFactionService NeutralFactionService { get; private set; }
        public IAsynchService AsynchService { get; private set; }
        public IToolTipsService ToolTipsService { get; private set; }
        public IAnalyticsService AnalyticsService { get; private set; }
        public IGameStatsService GameStatsService { get; private set; }
        public IDatabaseService DatabaseService { get; private set; }
        public IRankingService RankingService { get; private set; }
        public IPrefsService PrefsService { get; private set; }
        public ITutorialsService TutorialsService { get; private set; }
        public IDirectorService DirectorService { get; private set; }
        public IDirectoryPopupService DirectoryPopupService { get; private set; }
        public IMapModelService MapModelService { get; private set; }

        /// <summary>
        /// The order matters twice: a constructor may use services made before it, and the hooks
        /// run in this order (cities are collected before the game manager places the factions,
        /// and the turn starts last).
        /// </summary>
        public void CreateServices(IController controller, Transform unitsParent, Transform fieldsParent, Transform effectsParent)
        {
            // Set before any service is built, since a service reaches the controller through
            // Services.Controller.
            Controller = controller;
            // Every Service constructor copies this value into its own Services property, so it
            // must be set before the first new.
            Service.Creating = this;
            try
            {
                PrefsService = Add(new PrefsService());
                TextsService = Add(new TextsService());
                RXService = Add(new RXService());
                AsynchService = Add(new AsynchService());
                AssetsService = Add(new AssetsService());
                AnalyticsService = Add(new AnalyticsService());
                CognitoService = Add(new CognitoService());
                DatabaseService = Add(new DatabaseService());
                PlayerStateService = Add(new PlayerStateService());
                RankingService = Add(new RankingService());
                PrefabsService = Add(new PrefabsService());
                PopupsService = Add(new PopupsService());
                PathFindingService = Add(new PathFindingService());
                EdgeGeneratorService = Add(new EdgeGeneratorService());
                GamePlaySettingsService = Add(new GamePlaySettingsService());
                MapModelService = Add(new MapModelService());
                // The three scene transforms go only to the map, units pool and effects pool
                // services, which take them as constructor arguments.
                MapService = Add(new MapService(fieldsParent));
                SelectorService = Add(new SelectorService());
                UnitsService = Add(new UnitsService());
                UnitsPoolService = Add(new UnitsPoolService(unitsParent));
                EffectsPoolService = Add(new EffectsPoolService(effectsParent));
                FactionService = Add(new FactionService());
                RacesService = Add(new RacesService());
                CitiesService = Add(new CitiesService());
                MoraleService = Add(new MoraleService());
                NeutralFactionService = Add(new NeutralFactionService());
                PowerUpsService = Add(new PowerUpsService());
                AIService = Add(new AI.AIService());
                DirectorService = Add(new DirectorService());
                DirectoryPopupService = Add(new DirectoryPopupService());
                ToolTipsService = Add(new ToolTipsService());
                TutorialsService = Add(new TutorialsService());
                GameStatsService = Add(new GameStatsService());
                GamePlayService = Add(new GamePlayService());
                TurnService = Add(new TurnService());
            }
            finally
            {
                // Cleared even when a constructor throws, so a service built outside
                // CreateServices gets a null container rather than this one.
                Service.Creating = null;
            }
        }

        /// <summary>
        /// Registers and returns the same instance, so each line both lists the service for the
        /// hooks and fills its property.
        /// </summary>
        private T Add<T>(T service) where T : IService
        {
            services.Add(service);
            return service;
        }

        public void Init(Action onComplete)
        {
            // The loader gets its own copy of the list, and the null check on onComplete sits in
            // the wrapper so the loader always receives a callback.
            new ServicesLoader(new List<IService>(services), () => onComplete?.Invoke()).Load();
        }

        public void MapReady()
        {
            // Services hear the event before the action's subscribers, so a view reacting to
            // OnMapReady sees the services already updated; an exception from one hook stops the
            // loop, skipping later services and the action.
            services.ForEach(s => s.OnMapReady());
            OnMapReady?.Invoke();
        }

        public void GameStart()
        {
            services.ForEach(s => s.OnGameStart());
            OnGameStart?.Invoke();
        }

        public void GameEnd()
        {
            services.ForEach(s => s.OnGameEnd());
            OnGameEnd?.Invoke();
        }

        public void SceneChange()
        {
            services.ForEach(s => s.OnSceneChange());
            OnSceneChange?.Invoke();
        }

        public void Destroy()
        {
            // There is no public action for destruction; only the services are told.
            services.ForEach(s => s.OnDestroy());
        }
    }
}
