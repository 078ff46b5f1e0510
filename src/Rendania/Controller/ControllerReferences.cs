/*
 * Inspector-assigned scene references that MainController reads in Awake and exposes through its
 * interface properties.
 */
using UnityEngine;

namespace Rendania.Controller
{
    public class ControllerReferences : MonoBehaviour
    {
        public Settings settings;
        public CameraManager cameraManager;
        public View.SoundsManager soundsManager;
        public Camera mainCamera;
        public SceneLoader sceneLoader;
        public View.MapView mapView;
        public AssetsReferences assetsReferences;
    }
}
