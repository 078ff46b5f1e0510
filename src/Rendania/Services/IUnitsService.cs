/*
 * Units registry contract. Register and Unregister tie a unit to a field, and the queries cover
 * whole factions, enemies, units within a distance, field occupancy and capacity, and combat
 * outcomes.
 */
using System.Collections.Generic;

namespace Rendania.Services {
    public interface IUnitsService : IService
    {
        int LastKilled { get; }

        void Register(IUnit unit, IField field);

        void Unregister(IUnit unit, IField field);

        void AddUnits(IField field, int count);

        int UnusedUnits(Faction faction);

        void EnableUnits(Faction faction);

        void DisableUnits(Faction faction);

        void RemoveAllUnits(Faction faction);

        List<IUnit> GetAllUnits(Faction faction);

        List<IUnit> GetAllUnusedUnits(Faction faction);

        List<IUnit> GetAllEnemyUnitsFor(Faction faction);

        List<IUnit> GetAllUnitsInRange(Faction faction, IField field, int distance);

        /// <summary>
        /// Overload that fills a caller-supplied list rather than returning one, so a caller can
        /// reuse a single list across calls.
        /// </summary>
        void GetAllUnits(Faction faction, List<IUnit> toFill);

        void UnitUsed(IUnit unit);

        void MovedTo(IUnit unit, IField field);

        bool FieldIsEmpty(IField field);

        bool FieldIsFull(IField field);

        bool CanMoveTo(IUnit unit, IField field);

        int FieldCapacityLeft(IField field);

        /// <summary>
        /// Reinforce returns an int and Fight a float, while WillWin gives a yes/no prediction for
        /// the same unit and field pair.
        /// </summary>
        int Reinforce(IUnit movingUnit, IField field);

        float Fight(IUnit movingUnit, IField field);

        bool WillWin(IUnit movingUnit, IField field);

        void UnitKilled(IUnit unit);

        FieldStatus GetFieldStatus(IField field, Faction faction);

        IUnit GetUnitAt(IField field);
    }
}
