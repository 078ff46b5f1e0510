/*
 * Read-only tuning values grouped into regions: units, cities and morale, camera, power-ups, AI,
 * the neutral faction, system options and logs. Easing curves are given as Func<float, float>
 * delegates rather than EasingFunc values, so callers invoke them directly. A few methods hand out
 * data: a random power-up or map, a race's requirement, an AI power analysis for a faction, and a
 * tutorial per turn.
 */
using System;
using System.Collections.Generic;
using Rendania.AI.Actions;
using Rendania.Model;
using ScriptableObjects.PowerUps;
using UnityEngine;
using Random = UnityEngine.Random;

public interface ISettings
{
    #region Unit

    int UnitMaxCount { get; }

    float UnitMoraleImpact { get; }

    float AttackWonEffectTime { get; }

    float AttackLostEffectTime { get; }
    
    float UnitAttackSpeed { get;  }

    float UnitMovementSpeed { get; }

    /// <summary>
    /// Movement and attack each have their own curve, so the two animations can ease differently.
    /// </summary>
    Func<float, float> UnitMovementEasingFunc { get; }

    Func<float, float> UnitAttackEasingFunc { get; }

    #endregion

    #region Cities

    /// <summary>
    /// Towns and capitals get separate min/max pairs, matching the MinIncrease and MaxIncrease
    /// shape on ICity.
    /// </summary>
    int TownMinIncrease { get; }

    int TownMaxIncrease { get; }

    int CapitalMinIncrease { get; }

    int CapitalMaxIncrease { get; }
    
    int MinMorale { get; }
    
    int MaxMorale { get; }

    /// <summary>
    /// There is one MoraleImpact per event that IMoraleService also names: attacked, attack won,
    /// town captured and capital captured.
    /// </summary>
    MoraleImpact MoraleImpactAttacked { get; }
    
    MoraleImpact MoraleImpactAttackWon { get; }
    
    MoraleImpact MoraleImpactTownCaptured { get; }
    
    MoraleImpact MoraleImpactCapitalCaptured { get; }
    
    /// <summary>
    /// These two concern units left unused; IUnit exposes LastUsedTurn and Used.
    /// </summary>
    int TurnsToImpactUnusedUnitsMorale { get; }
    
    int UnusedUnitMoraleImpact { get; }

    #endregion
    
    #region CameraManger

    float CameraDragSpeed { get; }

    float CameraDragDeccelerationRate { get; }

    float CameraAutoZoomSpeed { get; }

    float CameraAutoZoomFlatSpeed { get; }
    
    float CameraMinDistanceToMove { get; }
    
    float CameraZoomedOutPosX { get; }
    
    Func<float, float> CameraAutoZoomEasingFunc { get; }

    #endregion
    
    #region PowerUps
    
    /// <summary>
    /// This is a method rather than a property, so each call can pick again. The spawn chance and
    /// the min/max turn gap follow it.
    /// </summary>
    PowerUpData GetRandomPowerUp();
    
    int PowerUpsChanceToSpawn { get; }
    
    int PowerUpsMinTurnsBetweenSpawns { get; }
    
    int PowerUpsMaxTurnsBetweenSpawns { get; }

    #endregion

    #region AI
    
    /// <summary>
    /// Each AI value comes as an Easy, Medium and Hard triplet, one per Difficulty member.
    /// </summary>
    float AIUnitsSpawnEasy { get; }
    
    float AIUnitsSpawnMedium { get; }
    
    float AIUnitsSpawnHard { get; }

    float AIMistakeChanceEasy { get; }

    float AIMistakeChanceMedium { get; }

    float AIMistakeChanceHard { get; }

    #endregion

    #region NeutralFaction

    /// <summary>
    /// Neutral spawning has caps on live units, whole-game totals and per-turn totals, plus a
    /// minimum distance from capitals.
    /// </summary>
    int MaxNeutralUnits { get; }
    
    int MaxNeutralUnitsWholeGame { get; }

    int MaxNeutralUnitsPerTurn { get; }
    
    int MinNeutralUnitsPerTurn { get; }

    float NeutralUnitsSpawnChance { get; }
    
    int MinCapitalDistanceToNeutralSpawn { get; }
    
    int MinBasicNeutralUnitSpawn { get; }
    
    int MaxBasicNeutralUnitSpawn { get; }
    
    float NeutralSpawnPerTurnMultiplayer { get; }

    #endregion

    #region System

    string[] GetTownsNames { get; }

    string[] GetCapitalNames { get; }
    
    /// <summary>
    /// Only four faction colours exist; Neutral and None have no entry here.
    /// </summary>
    Color RedFactionColor { get;  }
    
    Color GreenFactionColor { get; }
    
    Color BlueFactionColor { get; }
    
    Color MagnetaFactionColor { get; }

    /// <summary>
    /// Turn order appears both here and on IMapModel, each as a List&lt;Faction&gt;.
    /// </summary>
    List<Faction> TurnsOrder { get; }

    int BaseMoves { get; }

    int MovesPerLostPlayer { get; }

    float NextTurnDelay { get; }
    
    float BetweenAIMovesDelay { get; }

    float FastForwardScale { get; }

    float MusicVolume { get;  }

    float AmbientVolume { get;  }

    float SoundEffectsVolume { get;  }

    float CitiesPercentageToChangeMusic { get;  }

    float GameResultPopupMusicDelay { get; }

    int FrameRate { get; }
    #endregion

    #region Logs

    bool LogEnabled { get; }

    bool ExternalLogEnabled { get; }

    bool EditorLogEnabled { get; }

    bool DevelopmentBuild { get; }

    string LogsStorage { get; }

    #endregion

    string RandomTip { get; }

    AIBehaviour AIDefaultPlayer { get; }

    AIBehaviour AIDefaultNeutral { get; }
    
    List<MapModel> RankedMaps { get; }
    
    List<MapModel> CampaignMaps { get; }
    
    /// <summary>
    /// RandomMapModel is a property, while GetRandomMap is a separate method that returns a
    /// RandomMap.
    /// </summary>
    public MapModel RandomMapModel { get; }

    RandomMap GetRandomMap();

    RaceRequirement GetRequirementFor(Race race);

    /// <summary>
    /// Takes the IServices container plus a faction, so each analysis is specific to one faction.
    /// </summary>
    AIPowerAnalysis GetAIPlayerPowerAnalysis(Rendania.Services.IServices services, Faction faction);

    /// <summary>
    /// Tutorials are looked up by turn number.
    /// </summary>
    Rendania.View.Tutorial GetTutorialFor(int turn);
}
