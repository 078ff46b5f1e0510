/*
 * Tooltip service: the parent Transform is write-only, and show and hide both take a ToolTipInfo.
 */
using Rendania.ScriptableObjects;
using UnityEngine;

namespace Rendania.Services {
    public interface IToolTipsService : IService
    {
        Transform ToolTipsParent { set; }

        void ShowToolTip(ToolTipInfo settings);
        void HideToolTip(ToolTipInfo settings);
    }
}
