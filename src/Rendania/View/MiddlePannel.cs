using System.Collections.Generic;

namespace Rendania.View
{
    /// <summary>
    /// The pick screen's middle part, which decides the races the game starts with.
    /// </summary>
    public abstract class MiddlePannel : HexMB
    {
        public abstract void Setup(PickScreen pickScreen);

        public abstract void RacePicked(Race race);

        public abstract List<Race> GetRaces();
    }
}
