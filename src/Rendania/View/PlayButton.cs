/*
 * Enables or disables the pick screen's play button and keeps its label in step with the picked
 * difficulty and the hardcore flag; MiddlePannelHotSeat turns it on only once every active slot
 * has a race.
 */
using TMPro;
using UnityEngine.UI;

namespace Rendania.View
{
    /// <summary>
    /// The pick screen's play button; its text names the difficulty picked.
    /// </summary>
    public class PlayButton : HexMB
    {
        public Button button;
        public TextMeshProUGUI text;

        private Difficulty difficulty;
        private bool hardcore;

        public void Enable()
        {
            button.interactable = true;
        }

        public void Disable()
        {
            button.interactable = false;
        }

        public void DifficultyPicked(Difficulty difficulty)
        {
            this.difficulty = difficulty;
            RefreshText();
        }

        public void HardcoreChanged(bool isEnabled)
        {
            hardcore = isEnabled;
            RefreshText();
        }

        /// <summary>
        /// Built from both stored fields on each change, so toggling hardcore keeps the picked
        /// difficulty in the label and vice versa.
        /// </summary>
        private void RefreshText()
        {
            text.text = "Play (" + DifficultyParser.ToString(difficulty) + (hardcore ? ", hardcore" : "") + ")";
        }
    }
}
