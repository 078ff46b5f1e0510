/*
 * Tooltip view. Setup sets the text and resets the scale. When there is a touch, or in the editor,
 * it also moves the tooltip to the pointer and pushes it by the configured offset toward the
 * screen centre.
 */
using Rendania.ScriptableObjects;
using TMPro;
using UnityEngine;

namespace Rendania.View {
    public class ToolTip : HexMB {
        public TextMeshProUGUI textMesh;
        public RectTransform   rectTransform;
        private ToolTipInfo    settings;

        public void Setup(ToolTipInfo settings) {
            this.settings = settings;

            SetupText();
            SetupScale();
            SetupPosition();
        }

        private void SetupText() { textMesh.text = settings.text; }

        private void SetupScale() { transform.localScale = Vector2.one; }

        private void SetupPosition() {
            // Outside the editor, with no touch, the tooltip keeps its current position.
            if (Input.touchCount <= 0 && !Application.isEditor)
                return;

            var touchPosition = GetTouchPosition();
            RectTransformUtility.ScreenPointToWorldPointInRectangle(rectTransform, 
            touchPosition, Controller.MainCamera, out var worldPoint);
            rectTransform.position         =  worldPoint;
            rectTransform.anchoredPosition += CalculateOffset(touchPosition);
        }

        private Vector2 GetTouchPosition() => Application.isEditor ? (Vector2) Input.mousePosition : Input.GetTouch(0).position;

        private Vector2 CalculateOffset(Vector2 touchPosition) {
            return new Vector2(
                settings.positionOffset.x * GetXDir(touchPosition),
                settings.positionOffset.y * GetYDir(touchPosition));
        }

        /// <summary>
        /// Example: on a 1080-wide screen, a touch at x 300 gives 1, so an offset x of 40 moves the
        /// tooltip 40 right; a touch at x 800 moves it 40 left.
        /// </summary>
        private int GetXDir(Vector2 touchPosition) => touchPosition.x < Screen.width / 2 ? 1 : -1;

        private int GetYDir(Vector2 touchPosition) => touchPosition.y < Screen.height / 2 ? 1 : -1;
    }
}
