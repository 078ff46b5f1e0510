/*
 * Battery saving caps the frame rate at 30, and the toggle reads as on only when the stored rate
 * is exactly 30.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View {
    public class SaveBatteryToggle : HexMB {
        public Toggle toggle;

        public void Awake() {
            toggle.isOn = PrefsService.GetInt(Prefs.FrameRate, 0) == 30;
            toggle.onValueChanged.AddListener(Switch);
        }

        private void Switch(bool state) {
            // Switching off restores Settings.FrameRate.
            int rate = state ? 30 : Settings.FrameRate;
            PrefsService.SetInt(Prefs.FrameRate, rate);
            Application.targetFrameRate = rate;
        }
    }
}
