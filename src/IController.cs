/*
 * Central access point for settings, services, camera, sounds, assets, scene loading, the map view
 * and the main camera. GameCanvas is the only settable member, and the three methods stop the game
 * or show the menu or the game.
 */
using ScriptableObjects.PowerUps;
using UnityEngine;

public interface IController
{
    ISettings Settings { get; }
    Rendania.Services.IServices Services { get; }
    ICameraManager CameraManager { get; }
    Rendania.View.ISoundsManager SoundsManager { get; }
    IAssetsReferences AssetsReferences { get; }
    Rendania.ScriptableObjects.ISoundReferences SoundReferences { get; }
    Rendania.Controller.ISceneLoader SceneLoader { get; }

    GameScreen GameCanvas { get; set; }

    Rendania.View.MapView MapView { get; }
    
    Camera MainCamera { get; }
    
    void StopGame();
    
    void ShowMenu();
    
    void ShowGame();

}
