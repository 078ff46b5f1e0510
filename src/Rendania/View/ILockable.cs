/*
 * Locking keyed by a principal object, with SwitchLock choosing lock or release by a bool.
 */
namespace Rendania.View
{
    public interface ILockable
    {
        void Lock(object principal);
        void Release(object principal);
        void SwitchLock(object principal, bool locked);
    }
}
