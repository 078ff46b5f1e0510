/*
 * Unit tooltip that fills placeholders in the default settings' text with the unit's faction,
 * race-based unit name, count and morale, only while the tooltip is being shown.
 */
using System;
using System.Text;
using Rendania.ScriptableObjects;
using UnityEngine;

namespace Rendania.View {
    public class UnitToolTipTrigger : ToolTipTrigger {
        public Unit unit;
        private string savedText;
        protected override void ShowToolTip() {
            // The template text is saved and put back after showing, so the placeholders are there
            // again for the next show.
            SaveText();
            AdjustText();
            base.ShowToolTip();
            RestoreText();
        }
        private void SaveText() => savedText = defaultSettings.text;

        private void RestoreText() => defaultSettings.text = savedText;

        private void AdjustText() {
            var builder = new StringBuilder(defaultSettings.text);
            // Every occurrence of each placeholder is replaced, and text without placeholders
            // passes through unchanged.
            builder.Replace("{faction}", unit.FactionMember.Faction.ToString());
            builder.Replace("{type}", GetUnitNameFromRace());
            builder.Replace("{units}", unit.Count.ToString());
            builder.Replace("{morale}", unit.Morale.ToString());
            defaultSettings.text = builder.ToString();
        }

        private string GetUnitNameFromRace() {
            var race = RacesService.GetRace(unit.FactionMember.Faction);

            switch (race) {
                case Race.Svarog:
                    return "Scorched";
                case Race.Devana:
                    return "Werewolfs";
                case Race.Nyja:
                    return "Kosheis";
                case Race.Veles:
                    return "Warlocks";
                case Race.Neutral:
                    return "Humans";
                default: {
                        // A race outside the five listed makes this throw rather than return a
                        // name.
                        throw new ArgumentOutOfRangeException(nameof(race), race.ToString());
                }
            }
        }
    }
}
