/*
 * Keeps unitsList and the field-to-unit dictionary in step as units join or leave the map, and
 * adds troops to a placed unit. Both collections belong to UnitsService. Each method throws when
 * the field's occupancy does not match the request.
 */
using System;
using System.Collections.Generic;
using Rendania.Services;
using UnityEngine;

namespace UnitsServices
{
    public class UnitsRegister
    {
        private readonly Transform unitsParent;
        private readonly Dictionary<IField, IUnit> units;
        private readonly List<IUnit> unitsList;

        public UnitsRegister(IServices services, List<IUnit> unitsList, Dictionary<IField, IUnit> units)
        {
            this.units = units;
            this.unitsList = unitsList;
        }

        /// <summary>
        /// One unit per field; the check runs before either collection changes, so a failed call
        /// leaves both untouched.
        /// </summary>
        public void Register(IUnit unit, IField field)
        {
            if (units.ContainsKey(field))
            {
                throw new Exception("Already registred unit on " + field.ToString());
            }
            unitsList.Add(unit);
            units[field] = unit;
        }

        public void Unregister(IUnit unit, IField field)
        {
            if (!units.ContainsKey(field))
            {
                throw new Exception("No unit on " + field.ToString());
            }

            // The field must be occupied; the given unit leaves the list and the field's entry
            // leaves the dictionary.
            unitsList.Remove(unit);
            units.Remove(field);
        }

        public void AddUnits(IField field, int count)
        {
            if (!units.ContainsKey(field))
            {
                throw new Exception(field.ToString() + " have no unit!");
            }
            var unit = units[field];
            // The added troops take the unit's own morale.
            unit.Reinforce(count, unit.Morale);
        }
    }
}
