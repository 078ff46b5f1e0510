/*
 * Events that map triggers react to. IDirectorService has methods named after FieldTaken,
 * PopupClosed and UnitKilled.
 */
namespace Rendania.Model.Direction
{
    public enum MapTriggerType : int
    {
        NewTurn,

        FieldTaken,
        
        PopupClosed,
        
        PowerUsed,
        
        UnitKilled,
        
        UnitsMoraleTrigger,
        
        UnitsCountTrigger
    }
}
