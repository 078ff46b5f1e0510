/*
 * Tracks which race each faction plays and a per-faction stock of power charges, and grows that
 * stock when a faction takes another's field. SetRace must run for a faction before any charge
 * method touches it, because every lookup indexes the dictionaries directly and throws
 * KeyNotFoundException for an unknown faction. FactionTakenField filters a capture by game state
 * and map settings. IncreaseCharge then adds a race-specific amount, scaled down by how many
 * charges are already held. Every change to a count or to progress is reported through
 * OnChargesChanged.
 */
using System;
using System.Collections.Generic;
using Rendania.Services;

namespace Rendania.Services
{
    public class RacesService : Service, IRacesService
    {
        /// <summary>
        /// Whole charges ready to use, plus the fractional progress toward the next one, kept in
        /// [0, 1).
        /// </summary>
        public class PowerCharges
        {
            public int count;
            public float progress;
        }

        public Dictionary<Faction, Race> races = new Dictionary<Faction, Race>(new FactionComparer());
        /// <summary>
        /// Cleared at game end while races is kept, so charges exist only for factions given a race
        /// since then.
        /// </summary>
        public Dictionary<Faction, PowerCharges> charges = new Dictionary<Faction, PowerCharges>(new FactionComparer());

        public RacesService()
        {
            PowersManager = new RacesPowersManager(Services);
        }

        public Action<Faction> OnChargesChanged { get; set; }
        public IRacesPowersManager PowersManager { get; private set; }

        public override void OnGameEnd()
        {
            charges.Clear();
        }

        public Race GetRace(Faction faction)
        {
            return races[faction];
        }

        /// <summary>
        /// Also resets the faction's charges to the map's starting count with zero progress, so
        /// calling it again discards earned charges.
        /// </summary>
        public void SetRace(Faction faction, Race race)
        {
            races[faction] = race;
            charges[faction] = new PowerCharges();
            charges[faction].count = Services.MapModelService.PowersStartingCharges;
        }

        public int GetPowerCharges(Faction faction)
        {
            return charges[faction].count;
        }

        public void AddPowerChage(Faction faction)
        {
            charges[faction].count++;
            OnChargesChanged.Call(faction);
        }

        public void RemovePowerCharge(Faction faction)
        {
            charges[faction].count--;
            OnChargesChanged.Call(faction);
        }

        public float GetPowerChargeProgress(Faction faction)
        {
            return charges[faction].progress;
        }

        public void FactionTakenField(Faction faction, Faction fieldFaction)
        {
            if (!Services.GamePlayService.IsGameOn)
            {
                return;
            }

            // Empty after OnGameEnd until some SetRace runs, so captures in that gap grant
            // nothing.
            if (charges.Keys.Count == 0)
            {
                return;
            }

            if (faction == fieldFaction)
            {
                return;
            }

            if (fieldFaction == Faction.Neutral && !Services.MapModelService.NeutralFieldPowerCharging)
            {
                return;
            }

            if (fieldFaction != Faction.Neutral && !Services.MapModelService.FactionFieldPowerCharging)
            {
                return;
            }

            IncreaseCharge(faction);
        }

        private void IncreaseCharge(Faction faction)
        {
            PowerCharges charge = charges[faction];
            // A faction holding no charges gains at full rate; otherwise the gain is scaled by
            // GetDecreaseRate.
            float decRate = charge.count == 0 ? 1 : GetDecreaseRate(faction);
            float incCharge = GetIncreaseChargeFor(Services.RacesService.GetRace(faction)) * decRate;

            // Example: a gain of 0.4 with progress 0.8 sums to 1.2, so one whole charge is added
            // and progress becomes 0.2; a sum of 2.3 would add two.
            if (incCharge + charge.progress >= 1)
            {
                charge.count = charge.count + (int)(incCharge + charge.progress);
            }
            charge.progress = (incCharge + charge.progress) % 1;

            OnChargesChanged.Call(faction);
        }

        /// <summary>
        /// Squares the map's decreaser once per held charge, giving decreaser to the power 2^count:
        /// 0.5 with two charges becomes 0.25, then 0.0625.
        /// </summary>
        private float GetDecreaseRate(Faction faction)
        {
            int count = charges[faction].count;
            float rate = Services.MapModelService.PossessedPowersChargeDecreaser;
            for (int i = 0; i < count; i++)
            {
                rate *= rate;
            }
            return rate;
        }

        private float GetIncreaseChargeFor(Race race)
        {
            switch (race)
            {
                case Race.Svarog:
                    return Services.MapModelService.SvarogChargePerField;
                case Race.Devana:
                    return Services.MapModelService.DevanaChargePerField;
                case Race.Nyja:
                    return Services.MapModelService.NyjaChargePerField;
                case Race.Veles:
                    return Services.MapModelService.VelesChargePerField;
            }

            // Races without a case of their own use the default gain.
            return Services.MapModelService.DefaultChargePerField;
        }

    }
}

/// <summary>
/// Compares and hashes races by their integer value; UnitsPoolService's pool uses it as its
/// comparer.
/// </summary>
public struct RaceComparer : IEqualityComparer<Race>
{
    public bool Equals(Race x, Race y)
    {
        return x == y;
    }

    public int GetHashCode(Race obj)
    {
        return (int)obj;
    }
}
