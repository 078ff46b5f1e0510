/*
 * Plays unit animations along a List<IField> path, each ending through onComplete; the attack call
 * also takes whether the attack was won. The power visuals take no callback.
 */
using System;
using System.Collections.Generic;

public interface IUnitAnimator
{
    void AnimateMove(List<IField> path, Action onComplete);
    
    void AnimateReinforcement(List<IField> path, Action onComplete);
    
    void AnimateAttack(List<IField> path, bool won, Action onComplete);

    void ShowSvarogPower();

    void ShowNyjaPower();

    void ResetState();
}
