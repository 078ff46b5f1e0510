/*
 * Gathers the input for an AI turn, which is the faction's units not yet used this turn, wrapped
 * in an AIMoveData.
 */
using System.Collections.Generic;

namespace Rendania.Services.AI
{
    public class AIDataColector : IAIDataColector
    {
        private readonly IServices services;

        public AIDataColector(IServices services)
        {
            this.services = services;
        }

        public AIMoveData CollectData(Faction faction)
        {
            return new AIMoveData(services.UnitsService.GetAllUnusedUnits(faction));
        }
    }

    public class AIMoveData
    {
        public readonly List<IUnit> units;

        public AIMoveData(List<IUnit> units)
        {
            this.units = units;
        }
    }
}
