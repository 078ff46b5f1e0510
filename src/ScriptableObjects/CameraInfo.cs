/*
 * Holds camera tuning as an editor-made asset: drag speed and deceleration, the zoomed-out x
 * position, the auto-zoom speeds and easing, and the least distance worth moving the camera.
 */
using UnityEngine;

namespace ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/CameraInfo")]
    public class CameraInfo : ScriptableObject
    {
        public float DragSpeed = 10f;
        public float DragDeccelerationRate = 5f;
        /// <summary>
        /// The middle of the random map's columns (11 columns 1.3 apart).
        /// </summary>
        public float ZoomedOutPosX = 6.5f;
        public float AutoZoomSpeed = 20f;
        public float AutoZoomFlatSpeed = 12f;
        public float CameraMinDistanceToMove = 0.5f;
        public EasingFunc AutoZoomEasingFunc = EasingFunc.QuadraticInOut;
    }
}
