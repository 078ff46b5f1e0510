using Rendania.View;

namespace Rendania.Model.Direction
{
    /// <summary>
    /// Locks the game screen's input blocker from creation until Release; releasing again does
    /// nothing.
    /// </summary>
    public class InputLock
    {
        private readonly ILockable blocker = MainController.Instance.GameCanvas.inputBlocker;

        public InputLock() => blocker.Lock(this);

        public void Release() => blocker.Release(this);
    }
}
