/*
 * A single entry point for spawning neutral faction units.
 */
using Rendania.Model;
using Rendania.Model.Direction;

namespace Rendania.Services
{
    public interface INeutralFactionService : IService
    {
        void SpawnUnits();
    }
}
