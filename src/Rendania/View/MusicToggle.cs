/*
 * Toggle that shows music as on when the MusicDisabled pref is false. The listener is added after
 * isOn is set, so loading the pref does not write it back.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View {
    public class MusicToggle : HexMB {
        public Toggle toggle;

        public void Awake() {
            toggle.isOn = !PrefsService.GetBool(Prefs.MusicDisabled);
            toggle.onValueChanged.AddListener(Switch);
        }

        private void Switch(bool state) {
            PrefsService.SetBool(Prefs.MusicDisabled, !state);
            SoundsManager.MusicManager.AdjustVolume();
        }
    }
}
