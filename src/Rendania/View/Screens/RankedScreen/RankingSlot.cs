/*
 * Shows one row of a map's ranking: player name, turn score with difficulty, place, race icon and
 * faction flag. When the row has no score it shows dashes and hides the icons.
 */
using Rendania.Model;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Screens.RankedScreen
{
    public class RankingSlot : HexMB
    {
        public TextMeshProUGUI playerName;
        public TextMeshProUGUI score;
        public TextMeshProUGUI place;
        public Image race;
        public Image flag;

        private string turns = "Turns: ";

        public void Setup(RankedScore score)
        {
            SetupScore(score);
            gameObject.SetActive(true);
        }

        private void SetupScore(RankedScore rankedScore)
        {
            // A missing entry and a score of zero are both shown as an empty row.
            if (rankedScore == null || rankedScore.Score == 0)
            {
                SetupNoScore();
                return;
            }

            playerName.text = rankedScore.PlayerName;
            // The text reads "Turns: ", then the score, then the difficulty text in brackets.
            score.text = turns + rankedScore.Score + " (" + DifficultyParser.ToString(rankedScore.Difficulty) + ")";
            // Place is taken from the row's sibling index minus one, which assumes two non-row
            // siblings come first (the map name and the header), e.g. index 2 shows place 1.
            place.text = (transform.GetSiblingIndex() - 1).ToString();
            // Race and faction are stored as numbers and cast back to their enums here.
            race.sprite = MenuGraphicReferences.Instance.GetIconFor((Race)rankedScore.Race);
            flag.sprite = AssetsReferences.GetFlagFor((Faction)rankedScore.Faction);
            race.enabled = flag.enabled = true;
        }

        private void SetupNoScore()
        {
            playerName.text = "-";
            score.text = turns + "-";
            place.text = "-";
            race.enabled = flag.enabled = false;
        }
    }
}
