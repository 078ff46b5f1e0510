using System;

namespace Rendania.Model.Direction
{
    /// <summary>
    /// Keeps input locked until Release; releasing more than once does nothing.
    /// </summary>
    public class InputLock
    {
        private Action onRelease;

        public InputLock(Action onRelease)
        {
            this.onRelease = onRelease;
        }

        public void Release()
        {
            var release = onRelease;
            onRelease = null;
            release?.Invoke();
        }
    }
}
