/*
 * Press-and-hold tooltip. Pressing starts a wait of the settings' triggerTime, after which the
 * tooltip shows and the listed buttons are blocked. Releasing cancels a pending wait or hides a
 * shown tooltip. GetSettings is virtual, so subclasses pick settings from current state.
 */
using System.Collections;
using Rendania.ScriptableObjects;
using UnityEngine;
using UnityEngine.EventSystems;

namespace Rendania.View {
    public class ToolTipTrigger : HexMB {
        public ToolTipInfo defaultSettings;
        public HexButton[] toBlock;
        private Coroutine  coroutine;
        private bool       showing;

        public override void OnPointerDown(PointerEventData eventData) 
            => coroutine = StartCoroutine(Show());

        public override void OnPointerUp(PointerEventData eventData)
        {
            StopCoroutine(coroutine);

            // Releasing before triggerTime, for example after 0.3 s with a 0.5 s trigger, just
            // cancels the wait and shows nothing.
            if (showing)
                Hide();
        }

        private IEnumerator Show()
        {
            yield return new WaitForSeconds(GetSettings().triggerTime);
            ShowToolTip();
        }

        private void Hide()
        {
            showing = false;
            ToolTipsService.HideToolTip(GetSettings());

            if (toBlock.Length > 0)
                StartCoroutine(UnblockButtons());
        }

        private IEnumerator UnblockButtons()
        {
            // Unblocking waits one frame, so the buttons stay blocked for the rest of the frame in
            // which the pointer was released.
            yield return null;
            SwitchButtons(false);
        }

        protected virtual void ShowToolTip()
        {
            showing = true;
            SwitchButtons(true);
            ToolTipsService.ShowToolTip(GetSettings());
        }

        private void SwitchButtons(bool blocked)
        {
            for (int i = 0; i < toBlock.Length; i++)
                toBlock[i].blocked = blocked;
        }

        private void OnDisable() => SwitchButtons(false);

        protected virtual ToolTipInfo GetSettings() => defaultSettings;
    }
}
