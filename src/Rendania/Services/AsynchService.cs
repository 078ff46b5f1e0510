using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// Runs actions after a delay in the engine's scaled time.
    /// </summary>
    public class AsynchService : Service, IAsynchService
    {
        private class Pending
        {
            public Action action;
            public Coroutine coroutine;
        }

        private readonly List<Pending> pending = new List<Pending>();

        public void ExecuteAfter(Action toExecute, float delay)
        {
            var entry = new Pending { action = toExecute };
            pending.Add(entry);
            entry.coroutine = CoroutineRunner.Instance.StartCoroutine(Execute(entry, delay));
        }

        private IEnumerator Execute(Pending entry, float delay)
        {
            yield return new WaitForSeconds(delay);
            pending.Remove(entry);
            entry.action?.Invoke();
        }

        /// <summary>
        /// Cancels every pending run of an equal delegate (the same method on the same object).
        /// </summary>
        public void StopExecution(Action toStop)
        {
            foreach (var entry in pending.FindAll(p => p.action == toStop))
            {
                pending.Remove(entry);
                if (entry.coroutine != null)
                    CoroutineRunner.Instance.StopCoroutine(entry.coroutine);
            }
        }
    }
}
