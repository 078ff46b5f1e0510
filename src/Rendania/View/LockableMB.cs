/*
 * Tracks a set of lock holders and calls the subclass's ValidateLock after each lock, release or
 * reset so it can refresh its state.
 */
using System.Collections.Generic;

namespace Rendania.View
{
    /// <summary>
    /// Locked while any principal holds a lock. ValidateLock shows the state after every change.
    /// </summary>
    public abstract class LockableMB : HexMB, ILockable
    {
        /// <summary>
        /// A set, so locking twice with one principal counts once and a single Release frees it;
        /// releasing an unknown principal changes nothing but still revalidates.
        /// </summary>
        private readonly HashSet<object> principals = new HashSet<object>();

        public void Lock(object principal)
        {
            principals.Add(principal);
            ValidateLock();
        }

        public void Release(object principal)
        {
            principals.Remove(principal);
            ValidateLock();
        }

        public void SwitchLock(object principal, bool locked)
        {
            if (locked)
                Lock(principal);
            else
                Release(principal);
        }

        public void ResetLock()
        {
            principals.Clear();
            ValidateLock();
        }

        public bool IsLocked()
        {
            return principals.Count > 0;
        }

        protected abstract void ValidateLock();
    }
}
