using System;
using Rendania.Services;
using UnityEngine;

namespace ScriptableObjects.PowerUps
{
    /// <summary>
    /// One kind of pickup: its visual and, by type, what taking it does. amount is the size of the
    /// effect (units, morale, growth or charges).
    /// </summary>
    [Serializable]
    public class PowerUpData
    {
        public PowerUpType type;
        public int amount;
        public GameObject prefab;
        /// <summary>
        /// The spawned visual of a copy placed on a field.
        /// </summary>
        [NonSerialized]
        public GameObject instance;

        public PowerUpConsumption consumption => Consume;

        public PowerUpData Copy()
        {
            return new PowerUpData { type = type, amount = amount, prefab = prefab };
        }

        /// <summary>
        /// Runs when a unit has just moved onto the field, so the taker is the unit standing there.
        /// </summary>
        private void Consume(IServices services, IField field)
        {
            var unit = services.UnitsService.GetUnitAt(field);
            if (unit == null)
                return;

            var faction = unit.FactionMember.Faction;
            switch (type)
            {
                case PowerUpType.Units:
                    services.UnitsService.AddUnits(field, Mathf.Min(amount, services.UnitsService.FieldCapacityLeft(field)));
                    break;
                case PowerUpType.Morale:
                    unit.AddMorale(amount);
                    services.MoraleService.MoraleChanged?.Invoke();
                    break;
                case PowerUpType.CityGrowth:
                    services.CitiesService.Cities.FindAll(c => c.Faction == faction).ForEach(c => c.ChengeUnitsIncrease(amount));
                    break;
                case PowerUpType.Power:
                    for (int i = 0; i < amount; i++)
                        services.RacesService.AddPowerChage(faction);
                    break;
            }
        }
    }
}
