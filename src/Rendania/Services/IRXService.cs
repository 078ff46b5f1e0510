/*
 * Wraps reactive streams: per-frame updates, coroutine-backed observables, timers by seconds or by
 * frames, and repeating intervals.
 */
using System;
using System.Collections;

namespace Rendania.Services
{
    public interface IRXService : IService
    {
        IObservable<long> EveryUpdate();

        IObservable<T> FromCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine);

        IObservable<long> Timer(float seconds);
        
        IObservable<long> Interval(float seconds);
        
        IObservable<long> TimerFrame(int frames);
    }
}
