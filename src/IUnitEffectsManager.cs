/*
 * Effect hooks for the two unit powers and for won or lost attacks along a path.
 */
using System.Collections.Generic;

public interface IUnitEffectsManager
{
    void SvarogPower();
    
    void NyjaPower();

    void AttackWon(List<IField> path);
    
    void AttackLost(List<IField> path);
}
