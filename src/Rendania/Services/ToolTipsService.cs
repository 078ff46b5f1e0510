/*
 * Shows at most one tooltip per ToolTipInfo. ShowToolTip instantiates the info's prefab under
 * ToolTipsParent and records it, and HideToolTip destroys the tooltip and forgets it. Showing an
 * info that is already displayed, or hiding one that is not, does nothing.
 */
using System.Collections.Generic;
using Rendania.ScriptableObjects;
using Rendania.View;
using UnityEngine;

namespace Rendania.Services
{
    public class ToolTipsService : Service, IToolTipsService
    {

        private Dictionary<ToolTipInfo, ToolTip> displayed = new Dictionary<ToolTipInfo, ToolTip>();

        public Transform ToolTipsParent { private get; set; }

        public void ShowToolTip(ToolTipInfo settings)
        {
            if (displayed.ContainsKey(settings))
            {
                return;
            }

            // ToolTipsParent has to be assigned before the first show.
            var tip = Object.Instantiate(settings.prefab, ToolTipsParent);
            tip.Setup(settings);
            displayed.Add(settings, tip);
        }

        public void HideToolTip(ToolTipInfo settings)
        {
            if (!displayed.ContainsKey(settings))
            {
                return;
            }
            Destroyer.Destroy(displayed[settings].gameObject);
            displayed.Remove(settings);
        }

    }
}
