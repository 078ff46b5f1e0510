using System.Collections.Generic;

namespace Rendania.Model
{
    /// <summary>
    /// The player's best score per ranked map, wrapped so the list serializes as a field of
    /// PlayerState.
    /// </summary>
    [System.Serializable]
    public class RankedScoreStatesList
    {
        public List<RankedScoreState> list = new List<RankedScoreState>();
    }
}
