/*
 * Every frame it shrinks or grows the object's x and y scale from the values it had at start, by
 * how far the screen aspect differs from about 16:9.
 */
using UnityEngine;

namespace Rendania.View
{
    public class HexUIScaller : MonoBehaviour
    {
        private float initialX;
        private float initialY;
        private float defaultAspect = 1.7777f;
        public float scaleChange = 0.04f;

        private void    Start()
        {
            initialX = transform.localScale.x;
            initialY = transform.localScale.y;
        }

        private void    Update()
        {
            AdjustToAspect();
        }

        private void    AdjustToAspect()
        {
            float aspectX = Screen.width / (float)Screen.height;
            // Example: at 16:10 the aspect is 1.6, so 100 - 177.77 / 1.6 ≈ -11.1, and times 0.04
            // that gives -0.44, so the scale grows by about 0.44; at 16:9 the reduction is about
            // zero.
            float scaleReduction = (100 - (100 * defaultAspect) / aspectX) * scaleChange;
            transform.localScale = new Vector3(initialX - scaleReduction, initialY - scaleReduction, 1);
        }
    }

}
