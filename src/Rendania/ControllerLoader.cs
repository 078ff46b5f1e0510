/*
 * Creates the controller prefab when no MainController instance exists, so starting any scene that
 * has this loader brings up the controller.
 */
using UnityEngine;

namespace Rendania
{

    public class ControllerLoader : MonoBehaviour
    {
        public GameObject controllerPrefab;

        public void Awake()
        {
            if (MainController.Instance == null)
            {
                Instantiate(controllerPrefab);
            }
        }

    }
}
