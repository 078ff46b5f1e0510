// Stands in for UnityEngine.Analytics: custom events are printed instead of sent.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine.Analytics
{
    public static class Analytics
    {
        /// <summary>Prints "analytics: name {k=v,...}".</summary>
        public static void CustomEvent(string customEventName, IDictionary<string, object> eventData)
        {
            var pairs = eventData == null ? "" : string.Join(",", eventData.Select(p => p.Key + "=" + p.Value));
            Console.WriteLine("analytics: " + customEventName + " {" + pairs + "}");
        }
    }
}
