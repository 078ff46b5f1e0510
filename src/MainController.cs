/*
 * Persistent singleton controller that builds the service layer and exposes the scene references,
 * settings, camera, sound and map view through one interface. Awake keeps only the first instance.
 * It then reads references from a ControllerReferences component on the same object, creates the
 * services, sets the frame rate and marks the object to survive scene loads. Service
 * initialization waits ten frames, and the menu scene is shown once the services report ready.
 * StopGame ends the canvas, the map view, the AI and the services, in that order.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Rendania.Controller;
using Rendania.Services;
using Rendania;
using UniRx;
using Rendania.ScriptableObjects;
using Rendania.View;

public class MainController : MonoBehaviour, IController
{

    public static IController Instance { get; set; }
    protected Rendania.Controller.ControllerReferences refs;
    public ISettings Settings => refs.settings;
    public IServices Services { get; private set; }
    public ICameraManager CameraManager => refs.cameraManager;
    public ISoundsManager SoundsManager => refs.soundsManager;
    public IAssetsReferences AssetsReferences => refs.assetsReferences;
    public ISoundReferences SoundReferences => Services.AssetsService.Sounds;
    public ISceneLoader SceneLoader => refs.sceneLoader;
    public Camera MainCamera => refs.mainCamera;
    public GameScreen GameCanvas { get; set; }
    public Rendania.View.MapView MapView => refs.mapView;

    public void Awake()
    {
        // A duplicate destroys its own object and returns here, so it never replaces the existing
        // references or services.
        if (!EnforceSingleton()) return;
        InitReferences();
        InitServices();
        // Must follow InitServices, because the frame rate is read through PrefsService.
        InitApplication();
        DontDestroyOnLoad(gameObject);
    }

    private bool EnforceSingleton()
    {
        if (Instance != null && !Instance.Equals(this))
        {
            Destroy(gameObject);
            return false;
        }
        Instance = this;
        return true;
    }

    private void InitReferences()
    {
        refs = GetComponent<ControllerReferences>();
    }

    private void InitApplication()
    {
        // A saved frame-rate preference wins; the value from settings is only the fallback.
        Application.targetFrameRate = Services.PrefsService.GetInt(Prefs.FrameRate, Settings.FrameRate);
    }

    private void InitServices()
    {
        Services = new Rendania.Services.Services();
        Services.CreateServices(this, transform.Find("Map/Units"), transform.Find("Map/Fields"), transform.Find("Map/Effects"));
        // After a ten-frame timer, Services.Init runs with OnServicesReady as its callback, which
        // loads the menu scene.
        Services.RXService.TimerFrame(10).Subscribe(x => Services.Init(OnServicesReady));
    }

    private void OnServicesReady()
    {
        refs.sceneLoader.ShowMenu();
    }

    public virtual void StopGame()
    {
        GameCanvas.GameEnded();
        MapView.GameEnded();
        Services.AIService.StopExecution();
        Services.GameEnd();
    }

    public void ShowMenu()
    {
        StopGame();
        refs.sceneLoader.ShowMenu();
    }

    public void ShowGame()
    {
        refs.sceneLoader.ShowGame();
    }

    private void OnDestroy()
    {
        // Clears the static reference only when this object is the registered one, so a destroyed
        // duplicate leaves the original instance in place.
        if (Instance != null && Instance.Equals(this))
            Instance = null;
    }

    private void OnDisable()
    {
        // The null check covers a duplicate that returned before InitServices created any
        // services.
        Services?.Destroy();
    }

}
