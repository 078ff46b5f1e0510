using System;

namespace Rendania.Model.Direction
{
    /// <summary>
    /// A story trigger of a campaign map, checked by DirectorService on events of its type.
    /// </summary>
    [Serializable]
    public class MapTriggerModel
    {
        public MapTriggerType type;

        public void Check()
        {
            throw new NotImplementedException("MapTriggerModel.Check");
        }

        public void StopExecution()
        {
            throw new NotImplementedException("MapTriggerModel.StopExecution");
        }
    }
}
