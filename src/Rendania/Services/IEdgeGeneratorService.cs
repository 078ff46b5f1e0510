/*
 * Chooses an EdgeSprite for a given field.
 */
using UnityEngine;
using Random = System.Random;

namespace Rendania.Services
{
    public interface IEdgeGeneratorService : IService
    {
        EdgeSprite GetFieldSprite(IField field);
    }
}
