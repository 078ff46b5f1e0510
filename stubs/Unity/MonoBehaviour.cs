// Stands in for UnityEngine.Behaviour, MonoBehaviour (lifecycle state, coroutines) and the yield instructions.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Behaviour : Component
    {
        [SerializeField] bool m_Enabled = true;

        public bool enabled
        {
            get => m_Enabled;
            set
            {
                if (m_Enabled == value)
                    return;
                m_Enabled = value;
                // Only a MonoBehaviour reacts to the change here; for any other Behaviour the flag
                // is just stored, whereas in Unity disabling such a component also stops its
                // engine-side work.
                if (this is MonoBehaviour b)
                    b.Sync();
            }
        }
    }

    public class MonoBehaviour : Behaviour
    {
        internal bool awoken, enabledState, started, pending;

        internal bool Running => !destroyed && !pending && awoken && enabledState && enabled && gameObject.activeInHierarchy;

        public Coroutine StartCoroutine(IEnumerator routine)
        {
            if (routine == null)
                throw new NullReferenceException("routine is null");
            if (destroyed || !gameObject.IsLive || !gameObject.activeInHierarchy)
            {
                Console.Error.WriteLine("Coroutine couldn't be started because the the game object '" + name + "' is inactive!");
                return null;
            }
            return Engine.StartCoroutine(this, routine, false);
        }

        public void StopCoroutine(IEnumerator routine) => Engine.StopCoroutine(this, routine);

        public void StopCoroutine(Coroutine routine) => Engine.Stop(routine);

        public void StopAllCoroutines() => Engine.StopCoroutines(this);

        /// <summary>Awake on first becoming active in a live hierarchy; OnEnable/OnDisable as activation and enabled change.</summary>
        internal void Sync()
        {
            if (destroyed || pending || gameObject.isAsset || gameObject.destroyed)
                return;
            if (!gameObject.activeInHierarchy)
            {
                Engine.StopCoroutines(this);
                Disable();
                return;
            }
            if (!awoken)
            {
                awoken = true;
                Engine.Call(this, "Awake");
                if (destroyed || !gameObject.activeInHierarchy)
                    return;
            }
            if (enabled && !enabledState)
            {
                enabledState = true;
                Engine.Call(this, "OnEnable");
            }
            else if (!enabled && enabledState)
                Disable();
        }

        internal void Disable()
        {
            if (!enabledState)
                return;
            enabledState = false;
            Engine.Call(this, "OnDisable");
        }
    }

    public sealed class Coroutine
    {
        internal readonly MonoBehaviour owner;
        internal readonly IEnumerator routine;
        internal readonly bool inner;
        internal readonly List<Coroutine> waiters = new List<Coroutine>();
        internal object wait;
        internal Coroutine child;
        internal int resumeFrame;
        internal double until;
        internal bool done;

        internal Coroutine(MonoBehaviour owner, IEnumerator routine, bool inner)
        {
            this.owner = owner;
            this.routine = routine;
            this.inner = inner;
        }

        /// <summary>null: next frame; WaitForSeconds: scaled time; AsyncOperation: when done; nested: when it ends.</summary>
        internal bool Ready() =>
            !done && child == null && resumeFrame <= Engine.frame
            && (!(wait is WaitForSeconds) || Engine.time + 1e-6 >= until)
            && (!(wait is AsyncOperation op) || op.isDone);
    }

    public sealed class WaitForSeconds
    {
        internal readonly float seconds;

        public WaitForSeconds(float seconds) => this.seconds = seconds;
    }

    /// <summary>Waits in unscaled simulated time (an enumerator the coroutine runs nested, as the engine's CustomYieldInstruction).</summary>
    public class WaitForSecondsRealtime : IEnumerator
    {
        readonly float seconds;
        double until = -1;

        public WaitForSecondsRealtime(float time) => seconds = time;

        public object Current => null;

        public bool MoveNext()
        {
            if (until < 0)
                until = Engine.unscaledTime + seconds;
            if (Engine.unscaledTime + 1e-6 < until)
                return true;
            until = -1;
            return false;
        }

        public void Reset() { }
    }

    public class AsyncOperation
    {
        public bool isDone { get; internal set; }
    }
}
