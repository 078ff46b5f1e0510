/*
 * Base for clickable hex objects: a pointer click runs Click, which calls the subclass's Pick only
 * while the polygon collider is enabled and then blocks clicks for half a second through a
 * coroutine. Highlight and UnHighlight toggle the child named Highlight behind a flag, so repeated
 * calls do nothing.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.EventSystems;

public abstract class Clickable : HexMB, IClickable
{
    [SerializeField] private PolygonCollider2D polygonCollider;

    private bool onCooldown;
    private bool highlighted;

    public override void OnPointerClicked(PointerEventData eventData)
    {
        if(onCooldown)
            return;

        Click();
    }

    public virtual void Click()
    {
        // Switch(false) disables the collider, which makes Click do nothing even when it is called
        // directly rather than through a pointer click.
        if(!polygonCollider.enabled)
            return;

        Pick();
        StartCoroutine(Cooldown());
    }

    public abstract void Pick();

    public virtual void Highlight(bool force = false)
    {
        if(highlighted)
            return;

        FindChild("Highlight").SetActive(true);
        highlighted = true;
    }

    public virtual void UnHighlight()
    {
        if(!highlighted)
            return;

        FindChild("Highlight").SetActive(false);
        highlighted = false;
    }

    public void Switch(bool enabled)
    {
        polygonCollider.enabled = enabled;
    }

    private IEnumerator Cooldown()
    {
        onCooldown = true;
        yield return new WaitForSeconds(0.5f);
        onCooldown = false;
    }

    public void ResetState()
    {
        StopCoroutine(Cooldown());
        polygonCollider.enabled = true;
        onCooldown = false;
        UnHighlight();
    }
}
