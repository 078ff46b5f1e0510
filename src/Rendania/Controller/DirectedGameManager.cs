/*
 * Game manager asset that starts play as soon as the map is ready: it resets the camera, registers
 * the map's actors and starts the game.
 */
using UnityEngine;
using Rendania.Model;

namespace Rendania.Controller
{
    [CreateAssetMenu(menuName = "Hex/Controller/Directed Game Manager")]
    public class DirectedGameManager : GameManager
    {
        public override void OnMapReady()
        {
            Controller.CameraManager.ResetState();
            SetUpActors();
            StartGame();
        }

        public override void OnGameStart()
        {
        }

        public override void OnGameEnd()
        {
        }
    }

}
