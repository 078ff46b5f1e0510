/*
 * Declares gathering a faction's AI move data into one AIMoveData result.
 */
namespace Rendania.Services.AI {
    public interface IAIDataColector 
    {
        AIMoveData CollectData(Faction faction);
    }
}
