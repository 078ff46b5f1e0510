/*
 * Starts loading every listed service and calls the completion callback once, when the number of
 * finished loads equals the list size.
 */
using System.Collections.Generic;
using Rendania.View;
using UnityEngine.UI;
using System;

namespace Rendania.Services
{
    public class ServicesLoader : IServicesLoader
    {
        readonly List<IService> toLoad = new List<IService>();
        private readonly Action onLoadingCompleted;

        int loadedServices = 0;

        public ServicesLoader(List<IService> toLoad, Action onLoadingCompleted)
        {
            this.toLoad = toLoad;
            this.onLoadingCompleted = onLoadingCompleted;
        }

        public void Load()
        {
            // The count is read when each callback fires. With three services, the third callback
            // brings the counter to 3 and completes loading.
            toLoad.ForEach(s => s.Load(() => { ServiceLoaded(toLoad.Count); }));
        }

        protected void ServiceLoaded(int servicesToLoad)
        {
            loadedServices++;
            // With an empty list no callback ever fires, so completion is not invoked.
            if (loadedServices == servicesToLoad) LoadingCompleted();
        }

        protected void LoadingCompleted()
        {
            onLoadingCompleted.Invoke();
        }

    }
}
