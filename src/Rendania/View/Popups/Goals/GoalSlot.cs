/*
 * Shows one goal's text and plays the animator trigger named after the goal's stage, so each stage
 * needs a trigger of that name.
 */
using Rendania.Model.Direction;
using TMPro;
using UnityEngine;

namespace Rendania.View.Popups.Goals {
    public class GoalSlot : HexMB {
        public Animator        animator;
        public TextMeshProUGUI textMesh;

        public void SetUp(GoalModel goal) {
            textMesh.text = goal.text;
            SetActive(true);

            animator.SetTrigger(goal.stage.ToString());
        }
    }
}
