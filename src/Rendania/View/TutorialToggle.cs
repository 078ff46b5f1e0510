/*
 * Shows the tutorials setting in a toggle and writes each change back to it.
 */
using UnityEngine.UI;

namespace Rendania.View {
    public class TutorialToggle : HexMB {
        public Toggle toggle;

        public void Awake() {
            // Set before the listener is added, so this first assignment isn't written back.
            toggle.isOn = Controller.Services.TutorialsService.TutorialEnabled;
            toggle.onValueChanged.AddListener(state => Controller.Services.TutorialsService.TutorialEnabled = state);
        }
    }
}
