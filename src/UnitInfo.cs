/*
 * Editor-created asset for unit settings: easing for movement and attacks, speeds, morale impact,
 * a maximum count and effect times.
 */
using UnityEngine;

[CreateAssetMenu(menuName = "Hex/Settings/UnitInfo")]
public class UnitInfo : ScriptableObject
{
    public EasingFunc MovementEasing;
    public EasingFunc AttackEasing;
    public float MoraleImpact = 1.5f;
    public int MaxCount = 99;
    public float MovementSpeed = 3f;
    public float AttackSpeed = 3f;
    /// <summary>
    /// Effect times are limited to 0.1 to 1 in the Inspector.
    /// </summary>
    [Range(0.1f, 1f)]
    public float AttackWonEffectTime = 0.85f;
    [Range(0.1f, 1f)]
    public float AttackLostEffectTime = 0.85f;
}
