using System.Collections.Generic;

namespace Rendania.Model
{
    /// <summary>
    /// The races the player owns, wrapped so the list serializes as a field of PlayerState.
    /// </summary>
    [System.Serializable]
    public class RacesList
    {
        public List<Race> list = new List<Race>();
    }
}
