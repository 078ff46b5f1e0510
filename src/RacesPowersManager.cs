/*
 * Routes a race power to its handler and charges for it. PowerButtonUsed looks up the race of the
 * faction whose turn it is, appends RemovePowerCharge to the caller's callback and dispatches by
 * race. Svarog and Devana apply at once and complete with true, while Nyja and Veles hand off to a
 * helper manager that completes later. On this path, a charge is removed, the faction recorded in
 * LastPowerUsage and OnPowerUsed raised only when completion reports true. The Use*Power methods
 * skip the race lookup and wrap a plain callback, so the charge is removed on completion whatever
 * flag is passed.
 */
using System;

public class RacesPowersManager: IRacesPowersManager
{
    private Rendania.Services.IServices services;

    public Action OnPowerUsed { get; set; }
    public PowerUsage LastPowerUsage { get; private set; }

    public RacesPowersManager(Rendania.Services.IServices services)
    {
        this.services = services;
        LastPowerUsage = new PowerUsage();
    }

    public void PowerButtonUsed(Action<bool> onComplete)
    {
        var race = services.RacesService.GetRace(services.TurnService.Current);
        // Delegate combination puts RemovePowerCharge after the caller's handler, so both receive
        // the same flag, in that order.
        onComplete += RemovePowerCharge;
        ManagePowerForRace(race, onComplete);
    }

    private void RemovePowerCharge(bool powerUsed)
    {
        if (powerUsed)
        {
            services.GameStatsService.PowerUsage++;
            RemovePowerCharge();
        }
    }

    /// <summary>
    /// Reads TurnService.Current when completion fires, so the charge is taken from whichever
    /// faction holds the turn at that moment. LastPowerUsage stays the same instance and only its
    /// faction is overwritten.
    /// </summary>
    private void RemovePowerCharge()
    {
        var faction = services.TurnService.Current;
        services.RacesService.RemovePowerCharge(faction);
        LastPowerUsage.faction = faction;
        OnPowerUsed?.Invoke();
    }

    private void ManagePowerForRace(Race race, Action<bool> onComplete)
    {
        switch (race)
        {
            case Race.Svarog:
                ManageSvarogPower(onComplete);
                break;
            case Race.Devana:
                ManageDevanaPower(onComplete);
                break;
            case Race.Nyja:
                ManageNyjaPower(onComplete);
                break;
            case Race.Veles:
                ManageVelesPower(onComplete);
                break;
            default:
                throw new NotImplementedException();
        }
    }

    private void ManageSvarogPower(Action<bool> onComplete)
    {
        services.MoraleService.GrantExtraMorale(services.TurnService.Current, services.MapModelService.SvarogPowerMoraleGrowth);
        services.MoraleService.ReduceEnemiesMorale(services.TurnService.Current, services.MapModelService.SvarogPowerMoraleReduction);
        services.UnitsService.GetAllUnits(services.TurnService.Current).ForEach(u => u.UnitAnimator.ShowSvarogPower());
        services.Controller.SoundsManager.PlaySoundEffect(services.Controller.SoundReferences.SkillRest);
        onComplete.Invoke(true);
    }

    private void ManageDevanaPower(Action<bool> onComplete)
    {
        // Only cities owned by the current faction spawn, each by DevanaPowerUnitsGrowth from the
        // map settings.
        var cities = services.CitiesService.Cities.FindAll(c => c.Faction == services.TurnService.Current);
        for (int i = 0; i < cities.Count; i++)
        {
            cities[i].Spawn(services.MapModelService.DevanaPowerUnitsGrowth);
            services.EffectsPoolService.ShowEffect(EffectType.DevanaPower, cities[i].Field.Transform, false);
        }
        services.Controller.SoundsManager.PlaySoundEffect(services.Controller.SoundReferences.SkillRest);
        services.SelectorService.ShowAviableUnits();
        onComplete.Invoke(true);
    }

    private void ManageNyjaPower(Action<bool> onComplete)
    {
        new NyjaPowerManager(services, onComplete).ManagePower();
    }

    private void ManageVelesPower(Action<bool> onComplete)
    {
        new VelesPowerManager(services, onComplete).ManagePower();
    }

    public void UseSvarogPower(Action onComplete)
    {
        ManageSvarogPower(PowerUseageCompleted(onComplete));
    }

    public void UseDevanaPower(Action onComplete)
    {
        ManageDevanaPower(PowerUseageCompleted(onComplete));
    }

    public void UseNyjaPower(Action onComplete, IUnit unit)
    {
        new NyjaPowerManager(services, PowerUseageCompleted(onComplete)).UsePower(unit);
    }

    public void UseVelesPower(Action onComplete, IField cityField)
    {
        new VelesPowerManager(services, PowerUseageCompleted(onComplete)).UsePower(cityField);
    }

    /// <summary>
    /// The returned callback ignores its flag and, unlike the button path, does not increment
    /// GameStatsService.PowerUsage.
    /// </summary>
    private Action<bool> PowerUseageCompleted(Action onComplete)
    {
        return completed => {
            RemovePowerCharge();
            onComplete.Invoke();
        };
    }
}

public class PowerUsage
{
    public Faction faction;
}
