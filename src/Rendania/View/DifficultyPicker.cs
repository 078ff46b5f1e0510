using UnityEngine.UI;

namespace Rendania.View
{
    /// <summary>
    /// Three toggles that act as one choice (one is always on) plus the hardcore switch. Setup
    /// restores the last difficulty played and tells the pick screen the current state.
    /// </summary>
    public class DifficultyPicker : HexMB
    {
        public Toggle easyToggle, mediumToggle, hardToggle, hardcoreToggle;

        private PickScreen pickScreen;
        private bool listening;

        public void Setup(PickScreen pickScreen)
        {
            this.pickScreen = pickScreen;
            AddListeners();

            Toggle last = ToggleFor(GamePlaySettingsService.Difficulty);
            last.isOn = true;
            SwitchOffAllBut(last);

            pickScreen.DifficultyPicked(GetPickedDifficulty());
            pickScreen.HardcoreChanged(hardcoreToggle.isOn);
        }

        public Difficulty GetPickedDifficulty()
        {
            if (hardToggle.isOn)
                return Difficulty.Hard;

            return mediumToggle.isOn ? Difficulty.Medium : Difficulty.Easy;
        }

        /// <summary>
        /// Added once, because the pick screen runs Setup every time it opens.
        /// </summary>
        private void AddListeners()
        {
            if (listening)
                return;

            listening = true;
            easyToggle.onValueChanged.AddListener(isOn => DifficultyToggled(easyToggle, isOn));
            mediumToggle.onValueChanged.AddListener(isOn => DifficultyToggled(mediumToggle, isOn));
            hardToggle.onValueChanged.AddListener(isOn => DifficultyToggled(hardToggle, isOn));
            hardcoreToggle.onValueChanged.AddListener(isOn => pickScreen.HardcoreChanged(isOn));
        }

        /// <summary>
        /// Turning one on turns the others off; turning the only one off turns it back on.
        /// </summary>
        private void DifficultyToggled(Toggle toggle, bool isOn)
        {
            if (!isOn)
            {
                if (!easyToggle.isOn && !mediumToggle.isOn && !hardToggle.isOn)
                    toggle.isOn = true;

                return;
            }

            SwitchOffAllBut(toggle);
            pickScreen.DifficultyPicked(GetPickedDifficulty());
        }

        private void SwitchOffAllBut(Toggle toggle)
        {
            foreach (Toggle other in new[] { easyToggle, mediumToggle, hardToggle })
            {
                if (other != toggle)
                    other.isOn = false;
            }
        }

        private Toggle ToggleFor(Difficulty difficulty)
        {
            switch (difficulty)
            {
                case Difficulty.Hard:
                    return hardToggle;
                case Difficulty.Medium:
                    return mediumToggle;
                default:
                    return easyToggle;
            }
        }
    }
}
