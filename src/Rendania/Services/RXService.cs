/*
 * Builds observables whose values come from coroutines on the shared CoroutineRunner. Each
 * Subscribe creates a fresh Subscription and starts a new coroutine from the stored routine
 * factory, handing the routine that subscription so it can check Disposed. Disposing sets the flag
 * and stops the coroutine. The factories here emit a frame count, a single timer tick or repeating
 * interval ticks.
 */
using System;
using System.Collections;
using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// Observables driven by the engine's frames. Disposing a subscription stops it.
    /// </summary>
    public class RXService : Service, IRXService
    {
        public IObservable<long> EveryUpdate()
        {
            // Emits 0, 1, 2 and so on, once per frame, the first after one frame has passed; it
            // never completes.
            return new FrameObservable<long>(EveryUpdateRoutine);
        }

        public IObservable<T> FromCoroutine<T>(Func<IObserver<T>, IEnumerator> coroutine)
        {
            // The supplied coroutine gets no subscription, so it alone decides when to call OnNext
            // and OnCompleted; Dispose still stops it.
            return new FrameObservable<T>((observer, subscription) => coroutine(observer));
        }

        public IObservable<long> Timer(float seconds)
        {
            return new FrameObservable<long>((observer, subscription) => TimerRoutine(observer, subscription, seconds));
        }

        public IObservable<long> Interval(float seconds)
        {
            // Never completes: ticks 0, 1, 2 arrive every seconds until disposed.
            return new FrameObservable<long>((observer, subscription) => IntervalRoutine(observer, subscription, seconds));
        }

        public IObservable<long> TimerFrame(int frames)
        {
            return new FrameObservable<long>((observer, subscription) => TimerFrameRoutine(observer, subscription, frames));
        }

        private static IEnumerator EveryUpdateRoutine(IObserver<long> observer, Subscription subscription)
        {
            long frame = 0;
            while (!subscription.Disposed)
            {
                yield return null;
                if (!subscription.Disposed)
                    observer.OnNext(frame++);
            }
        }

        private static IEnumerator TimerRoutine(IObserver<long> observer, Subscription subscription, float seconds)
        {
            yield return new WaitForSeconds(seconds);
            if (subscription.Disposed)
                yield break;
            observer.OnNext(0);
            observer.OnCompleted();
        }

        private static IEnumerator IntervalRoutine(IObserver<long> observer, Subscription subscription, float seconds)
        {
            long tick = 0;
            while (!subscription.Disposed)
            {
                yield return new WaitForSeconds(seconds);
                if (!subscription.Disposed)
                    observer.OnNext(tick++);
            }
        }

        private static IEnumerator TimerFrameRoutine(IObserver<long> observer, Subscription subscription, int frames)
        {
            // With frames 0 or less the loop never yields, so OnNext and OnCompleted run inside
            // Subscribe before it returns; frames 3 emits on the third frame after subscribing.
            for (int i = 0; i < frames; i++)
                yield return null;
            if (subscription.Disposed)
                yield break;
            observer.OnNext(0);
            observer.OnCompleted();
        }

        /// <summary>
        /// Each subscription runs its own coroutine on the services' runner.
        /// </summary>
        private class FrameObservable<T> : IObservable<T>
        {
            private readonly Func<IObserver<T>, Subscription, IEnumerator> routine;

            public FrameObservable(Func<IObserver<T>, Subscription, IEnumerator> routine)
            {
                this.routine = routine;
            }

            public IDisposable Subscribe(IObserver<T> observer)
            {
                var subscription = new Subscription();
                subscription.Start(routine(observer, subscription));
                return subscription;
            }
        }

        private class Subscription : IDisposable
        {
            private CoroutineRunner runner;
            private Coroutine coroutine;

            public bool Disposed { get; private set; }

            public void Start(IEnumerator routine)
            {
                runner = CoroutineRunner.Instance;
                // StartCoroutine runs the routine up to its first yield before returning, so a
                // Dispose during that step finds coroutine still null and only sets the flag; the
                // Disposed checks in the routines end them in that case.
                coroutine = runner.StartCoroutine(routine);
            }

            public void Dispose()
            {
                // A second Dispose does nothing.
                if (Disposed)
                    return;
                Disposed = true;
                if (runner != null && coroutine != null)
                    runner.StopCoroutine(coroutine);
            }
        }
    }
}
