using System.Collections;
using UnityEngine;

namespace Rendania.View
{
    /// <summary>
    /// Shows a 0..1 progress as the x scale of its fill.
    /// </summary>
    public class ProgressBar : HexMB
    {
        public Transform fill;
        public float animationTime = 0.5f;

        private float progress;

        public void JumpTo(float value)
        {
            StopAllCoroutines();
            SetProgress(value);
        }

        /// <summary>
        /// Jumps instead when the bar is hidden, since coroutines can't run then.
        /// </summary>
        public void AnimateTo(float value)
        {
            StopAllCoroutines();

            if (gameObject.activeInHierarchy && animationTime > 0)
                StartCoroutine(Animate(progress, Mathf.Clamp01(value)));
            else
                SetProgress(value);
        }

        private IEnumerator Animate(float from, float to)
        {
            for (float time = 0; time < animationTime; time += Time.deltaTime)
            {
                SetProgress(from + (to - from) * time / animationTime);
                yield return null;
            }

            SetProgress(to);
        }

        private void SetProgress(float value)
        {
            progress = Mathf.Clamp01(value);
            Vector3 scale = fill.localScale;
            fill.localScale = new Vector3(progress, scale.y, scale.z);
        }
    }
}
