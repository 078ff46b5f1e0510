/*
 * Central contract for the game's services. CreateServices receives the controller and three scene
 * Transforms, Init takes a completion callback, and every service is then reached through a
 * read-only property. The lifecycle methods MapReady, GameStart, GameEnd and SceneChange each have
 * a matching settable Action hook that other code can assign to follow those events. The interface
 * itself fixes no call order between these members.
 */
using System;
using UnityEngine;

namespace Rendania.Services {
    public interface IServices {
        /// <summary>
        /// Takes a separate parent Transform for each of units, fields and effects, so an
        /// implementation can place each kind under its own scene node.
        /// </summary>
        void CreateServices(IController controller, Transform unitsParent, Transform fieldsParent, Transform effectsParent);

        /// <summary>
        /// Completion is signalled through onComplete rather than a return value, so the work may
        /// finish after Init returns.
        /// </summary>
        void Init(Action onComplete);

        void MapReady();
        void GameStart();
        void GameEnd();
        void SceneChange();
        void Destroy();

        /// <summary>
        /// Settable callbacks, one per lifecycle event; Destroy has no matching hook.
        /// </summary>
        Action OnMapReady { get; set; }
        Action OnGameStart { get; set; }
        Action OnGameEnd { get; set; }
        Action OnSceneChange { get; set; }

        IController Controller { get; }

        ITimeService TimeService { get; }

        IRXService RXService { get; }

        IAssetsService AssetsService { get; }

        ICognitoService CognitoService { get; }

        IPathFindingService PathFindingService { get; }

        ISelectorService SelectorService { get; }

        IMapService MapService { get; }

        IUnitsService UnitsService { get; }

        ICitiesService CitiesService { get; }

        IFactionService FactionService { get; }

        ITurnService TurnService { get; }

        /// <summary>
        /// Qualified with AI. because IAIService lives in the nested Rendania.Services.AI
        /// namespace, which this file does not import.
        /// </summary>
        AI.IAIService AIService { get; }

        IPrefabsService PrefabsService { get; }

        IMoraleService MoraleService { get; }

        IPopupsService PopupsService { get; }

        IGamePlayService GamePlayService { get; }

        IRacesService RacesService { get; }

        IPlayerStateService PlayerStateService { get; }

        IPowerUpsService PowerUpsService { get; }

        IGamePlaySettingsService GamePlaySettingsService { get; }

        ITextsService TextsService { get; }

        IUnitsPoolService UnitsPoolService { get; }
        IEffectsPoolService EffectsPoolService { get; }
        IEdgeGeneratorService EdgeGeneratorService { get; }
        INeutralFactionService NeutralFactionService { get; }
        IAsynchService AsynchService { get; }
        IToolTipsService ToolTipsService { get; }
        IAnalyticsService AnalyticsService { get; }
        IGameStatsService GameStatsService { get; }
        IDatabaseService DatabaseService { get; }
        IRankingService RankingService { get; }
        IPrefsService PrefsService { get;  }
        ITutorialsService TutorialsService { get; }
        IStorageService StorageService { get; }
        IErrorHandlerService ErrorHandlerService { get; }
        IDirectorService DirectorService { get; }
        IDirectoryPopupService DirectoryPopupService {get;}
        IMapModelService MapModelService {get;}
    }
}
