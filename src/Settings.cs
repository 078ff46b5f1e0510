/*
 * Scene component that implements the settings interface by reading from inspector-assigned
 * configuration objects, one per area: map, units, cities, morale, camera, power-ups, difficulty,
 * names, neutral spawning, factions, gameplay, tutorials, sound, application, tips and races. Its
 * properties read straight through with no caching, so a change to those objects shows on the next
 * read. MainController exposes this component through its Settings property.
 */
using UnityEngine;
using Rendania.Model;
using System.Collections.Generic;
using System;
using Rendania.AI.Actions;
using Rendania.ScriptableObjects;
using Rendania.Services;
using ScriptableObjects;
using ScriptableObjects.PowerUps;

public class Settings : MonoBehaviour, ISettings
{
    public MapInfo mapInfo;
    public UnitInfo unitInfo;
    public CityInfo cityInfo;
    public MoraleInfo moraleInfo;
    public PowersInfo powersInfo;
    public CameraInfo cameraInfo;
    public PowerUpsInfo powerUpsInfo;
    public DifficultyInfo difficultyInfo;
    public CitiesNames citiesNames;
    public NeutralRaceInfo neutralRaceInfo;
    public FactionsInfo factionsInfo;
    public GameplayInfo gameplayInfo;
    public TutorialsInfo tutorialsInfo;
    public SoundInfo soundInfo;
    public ApplicationInfo applicationInfo;
    public TipsInfo tipsInfo;
    public RacesInfo racesInfo;
    /// <summary>
    /// Ranked and campaign maps come from separate collections, and their list objects are returned
    /// as they are, so a caller that changes a list changes the collection.
    /// </summary>
    public MapsCollection rankedMaps;
    public MapsCollection campaignMaps;

    /// <summary>
    /// The neutral and player behaviours back AIDefaultNeutral and AIDefaultPlayer; AIPowers builds
    /// each faction's power analysis.
    /// </summary>
    public AIBehaviour AINeutralBehavior;
    public AIBehaviour AIPlayerBehavior;
    public AIPowers AIPowers;

    /// <summary>
    /// RandomMapModel returns the stored model, while GetRandomMap asks the map info for a map on
    /// every call.
    /// </summary>
    public MapModel RandomMapModel => mapInfo.model;
    public List<MapModel> RankedMaps => rankedMaps.maps;
    public List<MapModel> CampaignMaps => campaignMaps.maps;

    public RandomMap GetRandomMap() => mapInfo.GetMap();

    public AIBehaviour AIDefaultPlayer => AIPlayerBehavior;
    public AIBehaviour AIDefaultNeutral => AINeutralBehavior;


    public int UnitMaxCount => unitInfo.MaxCount;
    public float UnitMoraleImpact => unitInfo.MoraleImpact;
    public float AttackWonEffectTime => unitInfo.AttackWonEffectTime;
    public float AttackLostEffectTime => unitInfo.AttackLostEffectTime;

    public float UnitMovementSpeed => unitInfo.MovementSpeed;
    public float UnitAttackSpeed => unitInfo.AttackSpeed;
    /// <summary>
    /// Each read calls Easing.GetEasingFunc again with the configured easing kind and returns that
    /// delegate.
    /// </summary>
    public Func<float, float> UnitMovementEasingFunc => Easing.GetEasingFunc(unitInfo.MovementEasing);
    public Func<float, float> UnitAttackEasingFunc => Easing.GetEasingFunc(unitInfo.AttackEasing);

    /// <summary>
    /// Town and capital growth come as min/max pairs, passed through without any check that min is
    /// at most max.
    /// </summary>
    public int TownMinIncrease => cityInfo.TownMinIncrease;
    public int TownMaxIncrease => cityInfo.TownMaxIncrease;
    public int CapitalMinIncrease => cityInfo.CapitalMinIncrease;
    public int CapitalMaxIncrease => cityInfo.CapitalMaxIncrease;

    /// <summary>
    /// Morale bounds, then the impacts for being attacked, winning an attack and capturing a town
    /// or a capital.
    /// </summary>
    public int MinMorale => moraleInfo.MinMorale;
    public int MaxMorale => moraleInfo.MaxMorale;
    public MoraleImpact MoraleImpactAttacked => moraleInfo.Attacked;
    public MoraleImpact MoraleImpactAttackWon => moraleInfo.AttackWon;
    public MoraleImpact MoraleImpactTownCaptured => moraleInfo.TownCaptured;
    public MoraleImpact MoraleImpactCapitalCaptured => moraleInfo.CapitalCaptured;
    /// <summary>
    /// An unused unit's morale is affected after this many turns, by UnusedUnitMoraleImpact.
    /// </summary>
    public int TurnsToImpactUnusedUnitsMorale => moraleInfo.TurnsToImpactUnusedUnit;
    public int UnusedUnitMoraleImpact => moraleInfo.UnusedUnitImpact;

    
    public float CameraDragSpeed => cameraInfo.DragSpeed;
    public float CameraDragDeccelerationRate => cameraInfo.DragDeccelerationRate;
    public float CameraZoomedOutPosX => cameraInfo.ZoomedOutPosX;
    public float CameraAutoZoomSpeed => cameraInfo.AutoZoomSpeed;
    public float CameraAutoZoomFlatSpeed => cameraInfo.AutoZoomFlatSpeed;

    public float CameraMinDistanceToMove => cameraInfo.CameraMinDistanceToMove;

    public Func<float, float> CameraAutoZoomEasingFunc => Easing.GetEasingFunc(cameraInfo.AutoZoomEasingFunc);

    /// <summary>
    /// Each call asks the power-ups info for a new random pick.
    /// </summary>
    public PowerUpData GetRandomPowerUp() => powerUpsInfo.GetRandomPowerUp();
    public int PowerUpsChanceToSpawn => powerUpsInfo.ChanceToSpawn;
    public int PowerUpsMinTurnsBetweenSpawns => powerUpsInfo.MinTurnsBetweenSpawns;
    public int PowerUpsMaxTurnsBetweenSpawns => powerUpsInfo.MaxTurnsBetweenSpawns;

    /// <summary>
    /// Unit spawn rates and mistake chances come in easy, medium and hard tiers; this class does
    /// not choose a tier.
    /// </summary>
    public float AIUnitsSpawnEasy => difficultyInfo.AIUnitsSpawnEasy;
    public float AIUnitsSpawnMedium => difficultyInfo.AIUnitsSpawnMedium;
    public float AIUnitsSpawnHard => difficultyInfo.AIUnitsSpawnHard;
    public float AIMistakeChanceEasy => difficultyInfo.AIMistakeChanceEasy;
    public float AIMistakeChanceMedium => difficultyInfo.AIMistakeChanceMedium;
    public float AIMistakeChanceHard => difficultyInfo.AIMistakeChanceHard;

    /// <summary>
    /// The name arrays are returned as stored, not copied.
    /// </summary>
    public string[] GetTownsNames => citiesNames.Towns;
    public string[] GetCapitalNames => citiesNames.Capitals;

    /// <summary>
    /// Neutral spawning limits per turn and for the whole game, the spawn chance, the minimum
    /// distance from capitals and the range of basic units per spawn.
    /// </summary>
    public int MaxNeutralUnits => neutralRaceInfo.MaxNeutralUnits;
    public int MaxNeutralUnitsWholeGame => neutralRaceInfo.MaxNeutralUnitsWholeGame;
    public int MaxNeutralUnitsPerTurn => neutralRaceInfo.MaxNeutralUnitsPerTurn;
    public int MinNeutralUnitsPerTurn => neutralRaceInfo.MinNeutralUnitsPerTurn;
    public float NeutralUnitsSpawnChance => neutralRaceInfo.NeutralUnitsSpawnChance;
    public int MinCapitalDistanceToNeutralSpawn => neutralRaceInfo.MinCapitalDistanceToNeutralSpawn;
    public int MinBasicNeutralUnitSpawn => neutralRaceInfo.MinBasicNeutralUnitSpawn;
    public int MaxBasicNeutralUnitSpawn => neutralRaceInfo.MaxBasicNeutralUnitSpawn;
    public float NeutralSpawnPerTurnMultiplayer => neutralRaceInfo.NeutralSpawnPerTurnMultiplayer;

    /// <summary>
    /// These back FactionMember.FactionColor; only the four colored factions have entries, and
    /// MagnetaFactionColor serves the Magenta case.
    /// </summary>
    public Color RedFactionColor => factionsInfo.RedFactionColor;
    public Color GreenFactionColor => factionsInfo.GreenFactionColor;
    public Color BlueFactionColor => factionsInfo.BlueFactionColor;
    public Color MagnetaFactionColor => factionsInfo.MagnetaFactionColor;
    public List<Faction> TurnsOrder => factionsInfo.turnsOrder;
    /// <summary>
    /// Passes the caller's services and faction to AIPowers.
    /// </summary>
    public AIPowerAnalysis GetAIPlayerPowerAnalysis(IServices services, Faction faction) => AIPowers.GetPowerAnalysisFor(services, faction);

    public int BaseMoves => gameplayInfo.BaseMoves;
    public int MovesPerLostPlayer => gameplayInfo.MovesPerLostPlayer;
    public float NextTurnDelay => gameplayInfo.NextTurnDelay;
    /// <summary>
    /// AIExecutor waits this long before each follow-up AI step.
    /// </summary>
    public float BetweenAIMovesDelay => gameplayInfo.BetweenAIMovesDelay;
    public float FastForwardScale => gameplayInfo.FastForwardScale;

    public Rendania.View.Tutorial GetTutorialFor(int turn) => tutorialsInfo.GetTutorialFor(turn);

    public float MusicVolume => soundInfo.MusicVolume;
    public float AmbientVolume => soundInfo.AmbientVolume;
    public float SoundEffectsVolume => soundInfo.SoundEffectsVolume;
    public float CitiesPercentageToChangeMusic => soundInfo.CitiesPercentageToChangeMusic;
    public float GameResultPopupMusicDelay => soundInfo.GameResultPopupMusicDelay;

    /// <summary>
    /// MainController falls back to this value when no frame-rate preference is saved.
    /// </summary>
    public int FrameRate => applicationInfo.FrameRate;
    public bool LogEnabled => applicationInfo.LogEnabled;
    public bool ExternalLogEnabled => applicationInfo.ExternalLogEnabled;
    public bool EditorLogEnabled => applicationInfo.EditorLogEnabled;
    public bool DevelopmentBuild => applicationInfo.DevelopmentBuild;
    public string LogsStorage => applicationInfo.LogsStorage;

    /// <summary>
    /// Each read returns a tip chosen by RandomElement from the tips list.
    /// </summary>
    public string RandomTip => tipsInfo.tips.RandomElement();

    /// <summary>
    /// Only Svarog, Nyja and Veles have requirements; any other race, Neutral included, throws
    /// NotImplementedException.
    /// </summary>
    public RaceRequirement GetRequirementFor(Race race) =>
        race switch
        {
            Race.Svarog => racesInfo.svarog,
            Race.Nyja => racesInfo.nyja,
            Race.Veles => racesInfo.veles,
            _ => throw new NotImplementedException(race.ToString()),
        };

}
