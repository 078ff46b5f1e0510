using Rendania.Model;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services.AI
{
    /// <summary>
    /// Picks one move for the AI. It asks the AI service for each unit's most valuable action,
    /// drops the units that return none, and then chooses among the rest. Normally the candidates
    /// are sorted best first. With a chance set by difficulty they are instead shuffled with the
    /// map's random generator, which simulates a mistake. Either way the first candidate whose
    /// target has a path is returned, or null if there is none.
    /// </summary>
    public class AIMoveAnalyzer : IAIMoveAnalyzer
    {
        private readonly IServices services;

        public AIMoveAnalyzer(IServices services)
        {
            this.services = services;
        }

        /// <summary>
        /// Read from the global controller on every access, so it follows any change to the
        /// settings.
        /// </summary>
        private ISettings Settings => MainController.Instance.Settings;

        public AIMoveAnalysis AnalyzeMove(List<IUnit> units)
        {
            List<AIMoveAnalysis> aIMoveAnalyses = new List<AIMoveAnalysis>(units.Count);

            for (int i = 0; i < units.Count; i++)
            {
                var analysis = GetAnalysisFor(units[i]);
                if (analysis != null)
                {
                    aIMoveAnalyses.Add(analysis);
                }
            }

            // No unit produced an action, for example because the list was empty.
            if (aIMoveAnalyses.Count == 0)
            {
                return null;
            }

            AIMoveAnalysis choice = PickChoice(aIMoveAnalyses);
            Log.Info(choice);
            return choice;
        }

        private AIMoveAnalysis PickChoice(List<AIMoveAnalysis> choices)
        {
            var chanceForMistake = GetChanceForMistake();
            // With a chance of 0.25, about a quarter of calls count as a mistake. A chance of 0
            // never makes one.
            bool madeMistake = Random.Range(0f, 1f) < chanceForMistake;

            // With a single candidate a shuffle changes nothing, so the sorted path is used even
            // if a mistake was rolled.
            if (!madeMistake || choices.Count == 1)
            {
                // Sorting uses AIMoveAnalysis.CompareTo, which puts the highest value first.
                choices.Sort();
                return PickFirstPossibe(choices);
            }


            Log.Info("AI made difficulty-driven mistake.");
            ListShuffler.Shuffle(choices, this.services.MapService.MapRandom);
            return PickFirstPossibe(choices);
        }

        private AIMoveAnalysis PickFirstPossibe(List<AIMoveAnalysis> choices)
        {
            for (int i = 0; i < choices.Count; i++)
            {
                if (PathExistForMove(choices[i]))
                {
                    return choices[i];
                }
            }

            // Returns null when no candidate has a path, so AnalyzeMove can return null even when
            // it had candidates.
            return null;
        }

        private bool PathExistForMove(AIMoveAnalysis moveAnalysis)
        {
            // Uses the full path and ignores Reach. A target beyond reach still counts, and the
            // executor then moves only part of the way.
            return services.PathFindingService.PathTo(services.MapService.Map, moveAnalysis.unit.Field, moveAnalysis.fieldToChose) != null;
        }

        private float GetChanceForMistake()
        {
            switch (services.GamePlaySettingsService.Difficulty)
            {
                case Difficulty.Easy:
                    return Settings.AIMistakeChanceEasy;
                case Difficulty.Medium:
                    return Settings.AIMistakeChanceMedium;
                case Difficulty.Hard:
                    return Settings.AIMistakeChanceHard;
                default:
                    throw new System.NotImplementedException();
            }
        }

        private AIMoveAnalysis GetAnalysisFor(IUnit unit)
        {
            return services.AIService.GetMostValuableAction(unit);
        }
    }

    public class AIMoveAnalysis : System.IComparable<AIMoveAnalysis>
    {
        public readonly bool isPossible;
        public readonly float value;
        public readonly string action;
        public readonly IUnit unit;
        public readonly IField fieldToChose;

        /// <summary>
        /// Leaves isPossible false, value 0 and fieldToChose null, so ToString prints the short
        /// "unit ! action" form.
        /// </summary>
        public AIMoveAnalysis(IUnit unit, string action)
        {
            this.unit = unit;
            this.action = action;
        }

        public AIMoveAnalysis(bool isPossible, float value, string action, IUnit unit, IField fieldToChose)
        {
            this.isPossible = isPossible;
            this.value = value;
            this.action = action;
            this.unit = unit;
            this.fieldToChose = fieldToChose;
        }

        /// <summary>
        /// Orders by value, highest first. For example, values 3 and 5 sort as 5 then 3. On equal
        /// values the unit with the larger Count comes first. A null other compares as smaller than
        /// this analysis.
        /// </summary>
        public int CompareTo(AIMoveAnalysis other)
        {
            if (other == null)
            {
                return 1;
            }

            if (other.value == value)
            {
                return other.unit.Count.CompareTo(unit.Count);
            }

            return other.value.CompareTo(value);
        }

        public override string ToString()
        {
            if (!isPossible)
            {
                return unit + " ! " + action;
            }
            return unit + " : " + action + "(" + value + ") : " + fieldToChose;
        }
    }
}
