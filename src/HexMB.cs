using Rendania.ScriptableObjects;
using Rendania.Services;
using Rendania.View;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Base of the game's behaviours: shortcuts to the controller and its services, pointer hooks fed
/// by InputDistributor, and small helpers for children and buttons.
/// </summary>
public abstract class HexMB : MonoBehaviour, IHexMB
{
    #region IHexMB

    public IController Controller => MainController.Instance;

    public GameObject GameObject => gameObject;

    public Transform Transform => transform;

    public bool activeInHierarchy => gameObject.activeInHierarchy;

    public void Destroy()
    {
        UnityEngine.Object.Destroy(gameObject);
    }

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    #endregion

    #region Shortcuts

    protected ISettings Settings => Controller.Settings;
    protected IAssetsReferences AssetsReferences => Controller.AssetsReferences;
    protected ISoundsManager SoundsManager => Controller.SoundsManager;
    protected ISoundReferences SoundReferences => Controller.SoundReferences;

    protected IAnalyticsService AnalyticsService => Controller.Services.AnalyticsService;
    protected ICitiesService CitiesService => Controller.Services.CitiesService;
    protected ICognitoService CognitoService => Controller.Services.CognitoService;
    protected IEdgeGeneratorService EdgeGeneratorService => Controller.Services.EdgeGeneratorService;
    protected IEffectsPoolService EffectsPoolService => Controller.Services.EffectsPoolService;
    protected IFactionService FactionService => Controller.Services.FactionService;
    protected IGamePlayService GamePlayService => Controller.Services.GamePlayService;
    protected IGamePlaySettingsService GamePlaySettingsService => Controller.Services.GamePlaySettingsService;
    protected IGameStatsService GameStatsService => Controller.Services.GameStatsService;
    protected IMapModelService MapModelService => Controller.Services.MapModelService;
    protected IMapService MapService => Controller.Services.MapService;
    protected IMoraleService MoraleService => Controller.Services.MoraleService;
    protected IPathFindingService PathFindingService => Controller.Services.PathFindingService;
    protected IPlayerStateService PlayerStateService => Controller.Services.PlayerStateService;
    protected IPopupsService PopupsService => Controller.Services.PopupsService;
    protected IPowerUpsService PowerUpsService => Controller.Services.PowerUpsService;
    protected IPrefsService PrefsService => Controller.Services.PrefsService;
    protected IRacesService RacesService => Controller.Services.RacesService;
    protected IRankingService RankingService => Controller.Services.RankingService;
    protected IRXService RXService => Controller.Services.RXService;
    protected ISelectorService SelectorService => Controller.Services.SelectorService;
    protected ITextsService TextsService => Controller.Services.TextsService;
    protected IToolTipsService ToolTipsService => Controller.Services.ToolTipsService;
    protected ITurnService TurnService => Controller.Services.TurnService;
    protected IUnitsPoolService UnitsPoolService => Controller.Services.UnitsPoolService;
    protected IUnitsService UnitsService => Controller.Services.UnitsService;

    #endregion

    /// <summary>
    /// True once the object is destroyed (the engine's fake null), so late async callbacks can
    /// bail out.
    /// </summary>
    public bool Destroyed => this == null;

    #region Pointer hooks

    public virtual void OnPointerClicked(PointerEventData eventData) { }

    public virtual void OnPointerDown(PointerEventData eventData) { }

    public virtual void OnPointerUp(PointerEventData eventData) { }

    #endregion

    #region Helpers

    protected string GetText(string key)
    {
        return TextsService.GetText(key);
    }

    /// <summary>
    /// A direct child by name (or "a/b" path); null when there is none.
    /// </summary>
    public GameObject FindChild(string childName)
    {
        Transform child = transform.Find(childName);
        return child != null ? child.gameObject : null;
    }

    public T GetComponentInChild<T>(string childName)
    {
        return transform.Find(childName).GetComponent<T>();
    }

    /// <summary>
    /// Adds the action to the button; with addSound the shared click sound plays first.
    /// </summary>
    protected void AddButtonEvent(Button button, UnityAction action, bool addSound = true)
    {
        if (addSound)
            button.onClick.AddListener(PlayButtonSound);

        button.onClick.AddListener(action);
    }

    /// <summary>
    /// Replaces every listener added from code with the action and the click sound, so repeated
    /// setups don't stack handlers.
    /// </summary>
    protected void RefreshButtonListner(Button button, UnityAction action)
    {
        button.onClick.RemoveAllListeners();
        AddButtonEvent(button, action);
    }

    private void PlayButtonSound()
    {
        SoundsManager.PlayButtonSound();
    }

    #endregion
}
