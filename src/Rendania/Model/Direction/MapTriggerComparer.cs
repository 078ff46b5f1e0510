using System.Collections.Generic;

namespace Rendania.Model.Direction
{
    /// <summary>
    /// A struct comparer for MapTriggerType that compares and hashes the enum's integer value.
    /// </summary>
    public struct MapTriggerComparer : IEqualityComparer<MapTriggerType>
    {
        public bool Equals(MapTriggerType x, MapTriggerType y)
        {
            return x == y;
        }

        public int GetHashCode(MapTriggerType obj)
        {
            return (int)obj;
        }
    }
}
