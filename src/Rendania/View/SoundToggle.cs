/*
 * Toggle for sound effects: the pref stores the inverse of the toggle, and the volume is adjusted
 * on each change.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View {
    public class SoundToggle : HexMB {
        public Toggle toggle;

        public void Awake() {
            toggle.isOn = !PrefsService.GetBool(Prefs.SoundDisabled);
            toggle.onValueChanged.AddListener(Switch);
        }

        private void Switch(bool state) {
            PrefsService.SetBool(Prefs.SoundDisabled, !state);
            SoundsManager.AdjustVolume();
        }
    }
}
