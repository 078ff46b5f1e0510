using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Shows a unit's power and combat effects from the effects pool. Combat effects appear on the
/// attacked field, turned along the last step of the path.
/// </summary>
public class UnitEffectsManager : HexMB, IUnitEffectsManager
{
    public void SvarogPower()
    {
        EffectsPoolService.ShowEffect(EffectType.SvarogPower, transform);
    }

    public void NyjaPower()
    {
        EffectsPoolService.ShowEffect(EffectType.NyjaPower, transform);
    }

    public void AttackWon(List<IField> path)
    {
        ShowOnTarget(EffectType.UnitAttackWon, path);
    }

    public void AttackLost(List<IField> path)
    {
        ShowOnTarget(EffectType.UnitAttackLost, path);
    }

    private void ShowOnTarget(EffectType type, List<IField> path)
    {
        Transform target = path[path.Count - 1].Transform;
        EffectsPoolService.ShowEffect(type, target, new Vector3(0, 0, Angle(path)));
    }

    /// <summary>
    /// The z angle in degrees from the unit (or the field before the target) to the target.
    /// </summary>
    private float Angle(List<IField> path)
    {
        Vector3 from = path.Count > 1 ? path[path.Count - 2].Transform.position : transform.position;
        Vector3 direction = path[path.Count - 1].Transform.position - from;
        return (float)(Math.Atan2(direction.y, direction.x) * 180 / Math.PI);
    }
}
