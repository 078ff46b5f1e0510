// Stands in for UniRx's ObservableExtensions.Subscribe(onNext); the observables themselves come from the game's own RX service.
using System;

namespace UniRx
{
    public static class ObservableExtensions
    {
        public static IDisposable Subscribe<T>(this IObservable<T> source, Action<T> onNext) =>
            source.Subscribe(new ActionObserver<T>(onNext));

        /// <summary>As in UniRx, an error with no handler is rethrown.</summary>
        sealed class ActionObserver<T> : IObserver<T>
        {
            readonly Action<T> onNext;

            public ActionObserver(Action<T> onNext) => this.onNext = onNext;

            public void OnNext(T value) => onNext(value);

            public void OnError(Exception error) => throw error;

            public void OnCompleted() { }
        }
    }
}
