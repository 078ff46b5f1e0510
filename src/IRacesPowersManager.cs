/*
 * Triggers each race's special power. Every Use call takes an onComplete callback; Nyja also
 * targets a unit and Veles a city field. LastPowerUsage and OnPowerUsed expose the most recent
 * use.
 */
using System;
using ScriptableObjects.PowerUps;
using UnityEngine;

public interface IRacesPowersManager
{
    Action OnPowerUsed { get; set; }
    
    PowerUsage LastPowerUsage { get; }
    
    void PowerButtonUsed(Action<bool> switchButton);
    
    void UseSvarogPower(Action onComplete);
    
    void UseDevanaPower(Action onComplete);
    
    void UseNyjaPower(Action onComplete, IUnit unit);
    
    void UseVelesPower(Action onComplete, IField cityField);
}
