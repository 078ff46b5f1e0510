using System.Collections;
using UnityEngine;

/// <summary>
/// A pooled effect: Show plays it for lifeTime seconds, then it hides and goes back to the pool.
/// Effects that nobody shows (permanent ones) simply stay as created.
/// </summary>
public class VisualEffect : HexMB, IVisualEffect
{
    public EffectType type;
    public float lifeTime = 1f;
    public Animator animator;

    private bool showing;

    public EffectType Type => type;

    public void Show()
    {
        StopAllCoroutines();
        SetActive(true);
        showing = true;

        if (animator != null)
            animator.SetTrigger("Show");

        StartCoroutine(HideAfter(lifeTime));
    }

    /// <summary>
    /// Does nothing unless shown, so the effect is never handed back to the pool twice.
    /// </summary>
    public void ForceHide()
    {
        if (!showing)
            return;

        StopAllCoroutines();
        showing = false;
        SetActive(false);
        EffectsPoolService.HideEffect(this);
    }

    private IEnumerator HideAfter(float time)
    {
        yield return new WaitForSeconds(time);
        ForceHide();
    }
}
