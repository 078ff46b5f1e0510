using System.Collections;
using TMPro;
using UnityEngine;

/// <summary>
/// A one-line message across the game screen, kept until hidden or for a given time.
/// </summary>
public class InfoBanner : HexMB
{
    public TextMeshProUGUI text;

    public void Show(string message)
    {
        Show(message, -1f);
    }

    /// <summary>
    /// A negative time keeps the banner shown until Hide; a later Show replaces any pending hide.
    /// </summary>
    public void Show(string message, float time)
    {
        StopAllCoroutines();
        SetActive(true);
        text.text = message;

        if (time >= 0)
            StartCoroutine(HideAfter(time));
    }

    public void Hide()
    {
        StopAllCoroutines();
        SetActive(false);
    }

    private IEnumerator HideAfter(float time)
    {
        yield return new WaitForSeconds(time);
        Hide();
    }
}
