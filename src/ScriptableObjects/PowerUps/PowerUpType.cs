/*
 * Defines a power-up consumption callback acting on a field, and four power-up categories.
 */
using Rendania.Services;

namespace ScriptableObjects.PowerUps {
    public delegate void PowerUpConsumption(IServices services, IField field);

    public enum PowerUpType {
        Units,
        Morale,
        CityGrowth,
        Power
    }
}
