/*
 * Tutorial screen that destroys its own object when its button is pressed.
 */
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View {
	public class Tutorial : HexMB {
		public Button button;

		private void Start() {
			button.onClick.AddListener(Close);
		}

		private void Close() {
			Destroy(gameObject);
		}
	}
}
