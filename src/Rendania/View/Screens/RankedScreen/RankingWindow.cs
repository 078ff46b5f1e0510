/*
 * Loads and shows a map's ranking with at most one request in flight. The requested field holds
 * the latest map asked for, loaded the one being fetched or last fetched, and showed the one on
 * screen. A map asked for during a load waits, and the success handler starts it once the current
 * load has finished.
 */
using Rendania.Model;
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View.Screens.RankedScreen
{
    public class RankingWindow : HexMB
    {
        public RankingSlot[]                slots;
        public GameObject                   loadingPanel;
        public GameObject                   errorPanel;
        public TextMeshProUGUI              mapNameText;

        private IMapModel                   requested;
        private IMapModel                   loaded;
        private IMapModel                   showed;

        public void                         Show(IMapModel mapModel)
        {
            requested = mapModel;

            if (requested == showed)
                return;

            // Example: while A is loading B is asked for, so loaded is A and differs from showed,
            // and nothing starts; when A arrives it is shown, then Show(B) runs again and loads B.
            if (requested != loaded && loaded == showed)
                Load(requested);
        }

        private void                        Load(IMapModel mapModel)
        {
            loaded = requested;
            RankingService.GetScores(mapModel.Hash, OnSuccess, OnFailure);

            SetMapName(mapModel.DisplayName);
            SwitchInfoSlots(loading: true, error: false);
        }

        private void                        OnSuccess(List<RankedScore> scores)
        {
            // The callbacks can come after the window has been destroyed, and are then ignored.
            if (Destroyed)
                return;

            showed = loaded;

            SwitchInfoSlots(loading: false, error: false);
            SetupSlots(scores);

            if (requested != showed)
                Show(requested);
        }

        private void                        SetupSlots(List<RankedScore> scores)
        {
            // Expects no more scores than slots; slots without a score are hidden.
            for (int i = 0; i < scores.Count; i++)
                slots[i].Setup(scores[i]);

            for (int i = scores.Count; i < slots.Length; i++)
                slots[i].SetActive(false);
        }

        /// <summary>
        /// After a failure, loaded goes back to showed, so the next Show starts a new load.
        /// </summary>
        private void                        OnFailure(Exception ex)
        {
            if (Destroyed)
                return;

            loaded = showed;

            Log.Exception(ex);
            SwitchInfoSlots(loading: false, error: true);
        }

        private void                        SwitchInfoSlots(bool loading, bool error)
        {
            loadingPanel.SetActive(loading);
            errorPanel.SetActive(error);
        }

        private void                        SetMapName(string name)
        {
            mapNameText.text = name;
        }
    }

}
