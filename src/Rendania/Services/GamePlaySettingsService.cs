/*
 * Holds the choices made before a game starts: the multiplayer flag, the number of human players,
 * the difficulty and a race for each player slot. DifficultyParser turns a difficulty into its
 * display label. Reset replaces every choice with the defaults.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Labels are shifted from the enum names: Easy shows as "Normal", Medium as "Hard", and Hard or
/// any other value as "Godlike".
/// </summary>
public static class DifficultyParser
{
    public static string ToString(Difficulty difficulty)
    {
        switch (difficulty)
        {
            case Difficulty.Easy:
                return "Normal";
            case Difficulty.Medium:
                return "Hard";
            case Difficulty.Hard:
            default:
                return "Godlike";
        }
    }

    /// <summary>
    /// The int is cast to Difficulty, so any int outside the named values also gives "Godlike".
    /// </summary>
    public static string ToString(int difficulty)
    {
        switch ((Difficulty)difficulty) 
        {
            case Difficulty.Easy:
		        return "Normal";
	        case Difficulty.Medium:
		        return "Hard";
	        case Difficulty.Hard:
		    default:
		        return "Godlike";
        }
    }
}

namespace Rendania.Services
{
    public class GamePlaySettingsService : Service, IGamePlaySettingsService
    {
        public class GamePlaySettings
        {
            public bool multiplayer;
            public int humanPlayers;
            public Difficulty difficulty;
            public List<Race> races;

            /// <summary>
            /// Defaults are one human player, multiplayer off and the difficulty enum's default
            /// value.
            /// </summary>
            public GamePlaySettings()
            {
                humanPlayers = 1;
                // Four slots, so only player indices 0 to 3 work. Any other index throws in
                // SetRaceFor and GetRaceFor.
                races = new List<Race>() { Race.Svarog, Race.Svarog, Race.Svarog, Race.Svarog };
            }
        }

        private GamePlaySettings settings;

        public GamePlaySettingsService()
        {
            settings = new GamePlaySettings();
        }

        public void Reset()
        {
            settings = new GamePlaySettings();
        }

        public int HumanPlayers
        {
            get
            {
                return settings.humanPlayers;
            }
            set
            {
                settings.humanPlayers = value;
            }
        }

        public bool MultiPlayer
        {
            get
            {
                return settings.multiplayer;
            }
            set
            {
                settings.multiplayer = value;
            }
        }

        public Difficulty Difficulty
        {
            get
            {
                return settings.difficulty;
            }
            set
            {
                settings.difficulty = value;
            }
        }

        public void SetRaceFor(int playerIndex, Race race)
        {
            settings.races[playerIndex] = race;
        }

        public Race GetRaceFor(int playerIndex)
        {
            return settings.races[playerIndex];
        }
    }
}
