using UnityEngine;

/// <summary>
/// A faction's capital: a town with the capital spawn range, sprites and capture effect.
/// </summary>
public class Capital : Town
{
    protected override void SetupSettings()
    {
        MinIncrease = Settings.CapitalMinIncrease;
        MaxIncrease = Settings.CapitalMaxIncrease;
    }

    protected override Sprite GetSprite(Faction attackerFaction)
    {
        return AssetsReferences.GetCapitalFor(attackerFaction);
    }

    protected override void ShowCapturedEffect()
    {
        EffectsPoolService.ShowEffect(EffectType.CapitalCaptured, transform);
    }
}
