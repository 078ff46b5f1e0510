/*
 * Fills the attached label once, at Start, with the text for key, or a placeholder when key is
 * empty.
 */
using TMPro;
using UnityEngine;

public class DynamicText : HexMB {
    public string key;

    public void Start() {
        string text = ">> NO TEXT KEY <<";

        if (!string.IsNullOrEmpty(key)) {
            text = TextsService.GetText(key);
        }

        GetComponent<TextMeshProUGUI>().text = text;
    }
}
