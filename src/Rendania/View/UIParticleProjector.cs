/*
 * On each enable, moves to the camera manager's position plus offset.
 */
using UnityEngine;

namespace Rendania.View {
    public class UIParticleProjector : HexMB {
        public Vector3 offset;

        void OnEnable() => transform.position = Controller.CameraManager.transform.position + offset;
    }
}
