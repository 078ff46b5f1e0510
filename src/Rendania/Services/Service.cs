using System;
using System.Collections.Generic;

namespace Rendania.Services
{
    /// <summary>
    /// Base of every service: shortcuts to the services, the controller and the settings, empty
    /// lifecycle hooks and a Load that reports at once.
    /// </summary>
    public abstract class Service : IService
    {
        /// <summary>
        /// Set by Services while it builds its services, so a constructor can already reach the
        /// other services.
        /// </summary>
        internal static IServices Creating { get; set; }

        private readonly List<Action> initCallbacks = new List<Action>();

        protected IServices Services { get; private set; }
        protected IController Controller => Services.Controller;
        protected ISettings Settings => Controller.Settings;

        public bool Loaded { get; private set; }

        protected Service()
        {
            Services = Creating;
        }

        /// <summary>
        /// Marks the service loaded, runs the init callbacks once and then reports.
        /// </summary>
        public virtual void Load(Action callback)
        {
            Loaded = true;
            var callbacks = new List<Action>(initCallbacks);
            initCallbacks.Clear();
            callbacks.ForEach(c => c());
            callback?.Invoke();
        }

        /// <summary>
        /// A callback added after loading runs at once.
        /// </summary>
        public void AddInitCallback(Action action)
        {
            if (Loaded)
            {
                action();
                return;
            }
            initCallbacks.Add(action);
        }

        public void RemoveInitCallback(Action action)
        {
            initCallbacks.Remove(action);
        }

        public virtual void OnMapReady()
        {
        }

        public virtual void OnGameStart()
        {
        }

        public virtual void OnGameEnd()
        {
        }

        public virtual void OnSceneChange()
        {
        }

        public virtual void OnDestroy()
        {
        }
    }
}
