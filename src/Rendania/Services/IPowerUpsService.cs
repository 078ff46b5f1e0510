/*
 * Tracks power-ups on fields. GetPowerUp returns a nullable PowerUpType, so a field may yield
 * none.
 */
using System.Collections.Generic;
using ScriptableObjects.PowerUps;

namespace Rendania.Services
{
    public interface IPowerUpsService : IService
    {
        List<IField> GetPowerUpsFields();

        void UnitMovedTo(IField field);

        bool FieldIsEmpty(IField field);

        PowerUpType? GetPowerUp(IField field);
    }
}
