/*
 * Keeps the units on the map and delegates the work to three helpers that share its state. The
 * constructor hands the same unitsList and field-to-unit dictionary to UnitsRegister,
 * UnitsAggregator and UnitsManager, so a change made by one is seen by the others. For the same
 * reason OnGameEnd clears both collections in place rather than replacing them. Register and
 * AddUnits also tell DirectorService that the unit count changed, while Unregister does not.
 */
using Rendania.Model;
using Rendania.Services;
using System.Collections.Generic;
using UnitsServices;
using UnityEngine;

namespace Rendania.Services
{
    public class UnitsService : Service, IUnitsService
    {
        private readonly UnitsRegister register;
        private readonly UnitsAggregator aggregator;
        private readonly UnitsManager manager;

        /// <summary>
        /// Every registered unit in order of registration; UnusedUnits counts from this list.
        /// </summary>
        public List<IUnit> unitsList = new List<IUnit>();
        /// <summary>
        /// Holds at most one unit per field; MovedTo rekeys an entry without touching unitsList.
        /// </summary>
        public Dictionary<IField, IUnit> units = new Dictionary<IField, IUnit>();

        public UnitsService()
        {
            register = new UnitsRegister(Services, unitsList, units);
            aggregator = new UnitsAggregator(units, unitsList, Services.PathFindingService);
            manager = new UnitsManager(Services, units);
        }

        public int LastKilled => manager.LastKilled;

        public override void OnGameEnd()
        {
            units.Clear();
            unitsList.Clear();
        }

        #region Register

        /// <summary>
        /// Null when the field holds no unit.
        /// </summary>
        public IUnit GetUnitAt(IField field)
        {
            return units.ContainsKey(field) ? units[field] : null;
        }

        /// <summary>
        /// Throws if the field already holds a unit, and then the director is not notified.
        /// </summary>
        public void Register(IUnit unit, IField field)
        {
            register.Register(unit, field);
            Services.DirectorService.UnitsCountChanged();
        }

        public void Unregister(IUnit unit, IField field)
        {
            register.Unregister(unit, field);
        }

        public void AddUnits(IField field, int count)
        {
            register.AddUnits(field, count);
            Services.DirectorService.UnitsCountChanged();
        }

        #endregion

        #region Aggregator

        public void EnableUnits(Faction faction)
        {
            aggregator.EnableUnits(faction);
        }

        public void DisableUnits(Faction faction)
        {
            aggregator.DisableUnits(faction);
        }

        public int UnusedUnits(Faction faction)
        {
            return aggregator.UnusedUnits(faction);
        }

        public void RemoveAllUnits(Faction faction)
        {
            aggregator.RemoveAllUnits(faction);
        }

        public List<IUnit> GetAllUnits(Faction faction)
        {
            return aggregator.GetAllUnits(faction);
        }

        public List<IUnit> GetAllUnusedUnits(Faction faction)
        {
            return aggregator.GetAllUnusedUnits(faction);
        }

        public List<IUnit> GetAllEnemyUnitsFor(Faction faction)
        {
            return aggregator.GetAllEnemyUnitsFor(faction);
        }

        public List<IUnit> GetAllUnitsInRange(Faction faction, IField field, int distance)
        {
            return aggregator.GetAllUnitsInRange(faction, field, distance);
        }

        /// <summary>
        /// Clears and fills the caller's list instead of allocating a new one.
        /// </summary>
        public void GetAllUnits(Faction faction, List<IUnit> toFill)
        {
            aggregator.GetAllUnits(faction, toFill);
        }

        #endregion

        #region Manager

        public bool FieldIsEmpty(IField field)
        {
            return manager.FieldIsEmpty(field);
        }

        /// <summary>
        /// A unit missing from the dictionary makes the lookup throw, unless no unit is registered
        /// at all.
        /// </summary>
        public void MovedTo(IUnit unit, IField field)
        {
            manager.MovedTo(unit, field);
        }

        /// <summary>
        /// Disables the unit and counts a move, which may end the current turn.
        /// </summary>
        public void UnitUsed(IUnit unit)
        {
            manager.UnitUsed(unit);
        }

        public FieldStatus GetFieldStatus(IField field, Faction faction)
        {
            return manager.GetFieldStatus(field, faction);
        }

        public bool CanMoveTo(IUnit unit, IField field)
        {
            return manager.CanMoveTo(unit, field);
        }

        /// <summary>
        /// Returns how many moving units did not fit on the field.
        /// </summary>
        public int Reinforce(IUnit movingUnit, IField field)
        {
            return manager.Reinforce(movingUnit, field);
        }

        /// <summary>
        /// Returns the defender-to-attacker combat point ratio; below 1 means the attacker won.
        /// </summary>
        public float Fight(IUnit movingUnit, IField field)
        {
            return manager.Fight(movingUnit, field);
        }

        /// <summary>
        /// Same ratio as Fight, computed without damage or morale changes.
        /// </summary>
        public bool WillWin(IUnit movingUnit, IField field)
        {
            return manager.WillWin(movingUnit, field);
        }

        public bool FieldIsFull(IField field)
        {
            return manager.FieldIsFull(field);
        }

        public int FieldCapacityLeft(IField field)
        {
            return manager.FieldCapacityLeft(field);
        }

        public void UnitKilled(IUnit unit)
        {
            manager.UnitKilled(unit);
        }


        #endregion

    }
}
