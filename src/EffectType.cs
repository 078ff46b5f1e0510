/// <summary>
/// Kinds of visual effect that can be requested. None is 0 and the nine others are numbered
/// explicitly from 1 to 9.
/// </summary>
public enum EffectType : int
{
    None = 0,
    UnitAttackWon = 1,
    UnitAttackLost = 2,
    SvarogPower = 3,
    DevanaPower = 4,
    NyjaPower = 5,
    VelesPower = 6,
    TownCaptured = 7,
    CapitalCaptured = 8,
    CityUpgrade = 9,
}
