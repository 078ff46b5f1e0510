/*
 * Base popup: closing hides it, tells PopupsService, then destroys its object.
 */
using UnityEngine;

public class Popup : HexMB {
	public virtual void Close() {
		gameObject.SetActive(false);
		PopupsService.PopupClosed(this);
		Destroy(gameObject);
	}
}
