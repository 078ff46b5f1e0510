/*
 * Applies the rules for units moving between fields: the capacity of each field, reinforcing a
 * friendly unit, fighting an enemy, and moving a dictionary entry to a new field. It reads and
 * writes the field-to-unit dictionary shared with UnitsService. It reads the per-field cap from
 * the controller settings on every use, and passes events on to the PowerUps, Morale, Turn and
 * Director services.
 */
using Rendania.Services;
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnitsServices
{
    public class UnitsManager
    {
        private readonly IServices services;
        private readonly Dictionary<IField, IUnit> units;

        public UnitsManager(IServices services, Dictionary<IField, IUnit> units)
        {
            this.services = services;
            this.units = units;

        }

        public int LastKilled { get; private set; }

        private int MaxUnitsPerField => services.Controller.Settings.UnitMaxCount;

        public bool FieldIsEmpty(IField field)
        {
            return !units.ContainsKey(field);
        }

        /// <summary>
        /// Moves the unit's entry from its old field to the target field; any unit already keyed at
        /// the target is replaced in the dictionary.
        /// </summary>
        public void MovedTo(IUnit unit, IField field)
        {
            if (units.Count == 0)
            {
                return;
            }
            // Linear search by value; throws InvalidOperationException when the unit is not in the
            // dictionary.
            var previousField = units.First(k => k.Value == unit).Key;
            units.Remove(previousField);
            units[field] = unit;
            services.PowerUpsService.UnitMovedTo(field);
        }

        public FieldStatus GetFieldStatus(IField field, Faction faction)
        {
            if (FieldIsEmpty(field))
            {
                return FieldStatus.Empty;
            }
            if (units[field].FactionMember.Faction == faction)
            {
                return FieldStatus.Friendly;
            }
            return FieldStatus.Enemy;
        }

        public bool CanMoveTo(IUnit unit, IField field)
        {
            var relation = GetFieldStatus(field, unit.FactionMember.Faction);
            // Empty and enemy fields can always be entered; a friendly field only while its unit
            // is below the cap.
            if (relation == FieldStatus.Empty || relation == FieldStatus.Enemy)
            {
                return true;
            }
            else if (units[field].Count < MaxUnitsPerField)
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Example: cap 10, field unit 7, moving unit 5. The total of 12 exceeds 10, so 3 move in
        /// and 2 are returned as left over.
        /// </summary>
        public int Reinforce(IUnit movingUnit, IField field)
        {
            if (FieldIsEmpty(field))
            {
                throw new Exception("Trying to reinforce unit on " + field.ToString() + " but that field is empty!");
            }
            var u = units[field];
            u.Disable();

            int total = movingUnit.Count + u.Count;
            int movedIn = total > MaxUnitsPerField ? MaxUnitsPerField - u.Count : movingUnit.Count;
            u.Reinforce(movedIn, movingUnit.Morale);

            return movingUnit.Count - movedIn;
        }

        public float Fight(IUnit movingUnit, IField field)
        {
            IUnit fieldUnit = units[field];
            // Defender points over attacker points: attacker 200 and defender 100 give 0.5, so the
            // field unit takes PercentageDamage(2) and the attacker wins. Equal points give 1 and
            // the defender wins.
            float coef = fieldUnit.GetCombatPoints() / (float)movingUnit.GetCombatPoints();
            fieldUnit.PercentageDamage(1 / coef);

            IUnit winnerUnit = coef < 1 ? movingUnit : fieldUnit;
            IUnit loserUnit = winnerUnit == movingUnit ? fieldUnit : movingUnit;

            // Only a win by the attacker is reported to MoraleService.
            if (movingUnit == winnerUnit)
            {
                services.MoraleService.UnitWonAttack(movingUnit, loserUnit.FactionMember.Faction);
            }

            return coef;
        }

        public bool WillWin(IUnit movingUnit, IField field)
        {
            IUnit fieldUnit = units[field];
            float coef = fieldUnit.GetCombatPoints() / (float)movingUnit.GetCombatPoints();
            return coef < 1;
        }

        public void UnitUsed(IUnit unit)
        {
            unit.Disable();
            services.TurnService.UnitUsed(unit.FactionMember.Faction);
        }

        public bool FieldIsFull(IField field)
        {
            return FieldCapacityLeft(field) <= 0;
        }

        public int FieldCapacityLeft(IField field)
        {
            if (FieldIsEmpty(field))
            {
                return MaxUnitsPerField;
            }
            else
            {
                // Can go negative if a field unit exceeds the cap; FieldIsFull treats that as
                // full.
                return MaxUnitsPerField - units[field].Count;
            }
        }

        public void UnitKilled(IUnit unit)
        {
            // Holds the last killed unit's Id until the next kill.
            LastKilled = unit.Id;
            services.DirectorService.UnitKilled();
        }


    }
}
