/*
 * Holds back UI input by making the blend image catch raycasts while locked. The lock is switched
 * on when a new turn belongs to an AI faction and off otherwise, and it is reset whenever a map
 * becomes ready.
 */
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class InputBlocker : LockableMB
    {
        public Image        blend;

        #region Unity

        private void                OnEnable()
        {
            TurnService.OnNextTurn += OnNewTurn;
            Controller.Services.OnMapReady += OnMapReady;
        }

        private void                OnDestroy()
        {
            TurnService.OnNextTurn -= OnNewTurn;
            Controller.Services.OnMapReady -= OnMapReady;
        }

        #endregion

        #region Events

        private void                OnMapReady()
        {
            // A new map clears any lock left from the previous game before the state is applied to
            // the blend image.
            ResetLock();
            ValidateLock();
        }

        private void                OnNewTurn()
        {
            SwitchLock(this, FactionService.IsCurrentAI());
        }

        #endregion

        protected override void     ValidateLock()
        {
            blend.raycastTarget = IsLocked();
        }
    }
}
