using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Walks the unit's transform along a path of fields at the configured speeds. An attack walks up
/// to the field before the target and lunges halfway into it; the unit then places itself by the
/// fight's result.
/// </summary>
public class UnitAnimator : HexMB, IUnitAnimator
{
    public Animator animator;

    private IUnitEffectsManager EffectsManager => GetComponent<IUnitEffectsManager>();

    public void AnimateMove(List<IField> path, Action onComplete)
    {
        SetTrigger("Move");
        StartCoroutine(Walk(Targets(path, path.Count), Settings.UnitMovementSpeed, Settings.UnitMovementEasingFunc, onComplete));
    }

    public void AnimateReinforcement(List<IField> path, Action onComplete)
    {
        AnimateMove(path, onComplete);
    }

    /// <summary>
    /// won only picks the trigger; the result itself is applied by the unit.
    /// </summary>
    public void AnimateAttack(List<IField> path, bool won, Action onComplete)
    {
        SetTrigger(won ? "AttackWon" : "AttackLost");

        var targets = Targets(path, path.Count - 1);
        Vector3 last = targets.Count > 0 ? targets[targets.Count - 1] : transform.position;
        targets.Add(Vector3.Lerp(last, path[path.Count - 1].Transform.position, 0.5f));

        StartCoroutine(Walk(targets, Settings.UnitAttackSpeed, Settings.UnitAttackEasingFunc, onComplete));
    }

    public void ShowSvarogPower()
    {
        SetTrigger("Svarog");
        EffectsManager.SvarogPower();
    }

    public void ShowNyjaPower()
    {
        SetTrigger("Nyja");
        EffectsManager.NyjaPower();
    }

    public void ResetState()
    {
        StopAllCoroutines();
        SetTrigger("Idle");
    }

    /// <summary>
    /// Positions of the first count fields, leaving out a leading field the unit already stands on.
    /// </summary>
    private List<Vector3> Targets(List<IField> path, int count)
    {
        var targets = new List<Vector3>();
        for (int i = 0; i < count; i++)
        {
            Vector3 position = path[i].Transform.position;
            if (i == 0 && position == transform.position)
                continue;

            targets.Add(position);
        }

        return targets;
    }

    private IEnumerator Walk(List<Vector3> targets, float speed, Func<float, float> easing, Action onComplete)
    {
        foreach (Vector3 target in targets)
        {
            Vector3 start = transform.position;
            float duration = Vector3.Distance(start, target) / speed;

            for (float time = 0; time < duration; time += Time.deltaTime)
            {
                transform.position = Vector3.Lerp(start, target, easing(time / duration));
                yield return null;
            }

            transform.position = target;
        }

        onComplete();
    }

    private void SetTrigger(string trigger)
    {
        if (animator != null)
            animator.SetTrigger(trigger);
    }
}
