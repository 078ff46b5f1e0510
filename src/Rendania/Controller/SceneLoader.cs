/*
 * Coroutine scene switcher that shows a loading canvas, loads the menu or game scene by build
 * index, tells the services of the scene change and unloads unused assets. Loading the game also
 * activates the map parent and generates the map. Loading the menu deactivates the map parent.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using System.Collections;
using Rendania.Services;

namespace Rendania.Controller
{

    public class SceneLoader : HexMB, ISceneLoader
    {
        public Canvas sceneLoaderCanvas;
        public GameObject mapParent;

        /// <summary>
        /// Build indices passed to SceneManager.LoadSceneAsync; Loading is not loaded by this
        /// class.
        /// </summary>
        public const int Loading = 0;
        public const int Menu = 1;
        public const int Game = 2;

        public void ShowMenu()
        {
            StartCoroutine(LoadMenu());
        }

        IEnumerator LoadMenu()
        {
            SetLoadingCanvas(true);
            yield return new WaitForSeconds(.1f);

            // Waits until the async scene load completes before the steps below run.
            yield return SceneManager.LoadSceneAsync(Menu);

            // The scene change is reported only after the new scene has finished loading.
            Controller.Services.SceneChange();
            mapParent.SetActive(false);
            Resources.UnloadUnusedAssets();
            yield return new WaitForSeconds(.2f);

            SetLoadingCanvas(false);
        }

        public void ShowGame()
        {
            StartCoroutine(LoadGame());
        }

        IEnumerator LoadGame()
        {
            SetLoadingCanvas(true);
            yield return new WaitForSeconds(.1f);

            yield return SceneManager.LoadSceneAsync(Game);

            Controller.Services.SceneChange();
            mapParent.SetActive(true);
            // The map is generated after its parent object has been activated.
            MapService.GenerateMap();

            Resources.UnloadUnusedAssets();
            yield return new WaitForSeconds(.2f);

            // Hides the canvas the same way SetLoadingCanvas(false) does.
            sceneLoaderCanvas.gameObject.SetActive(false);

        }

        void SetLoadingCanvas(bool active) => sceneLoaderCanvas.gameObject.SetActive(active);

    }
}
