/*
 * One-at-a-time choice of the number of hot-seat players; each change unpicks the previous slot
 * and reports the new slot's number to the panel.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace Rendania.View
{
    public class PlayersNumberPicker : HexMB
    {
        public List<PlayersNumberSlot>  slots;

        private MiddlePannelHotSeat     pannel;
        private PlayersNumberSlot       current;

        public void     Setup(MiddlePannelHotSeat pannel)
        {
            this.pannel = pannel;
            current = null;

            for (int i = 0; i < slots.Count; i++)
            {
                slots[i].Setup(this);
                slots[i].Unpick();
            }

            // Every slot was unpicked just before, so this pick is not skipped and calls back
            // NumberPicked; at least one slot is needed.
            slots[0].Pick();
        }

        public void     NumberPicked(PlayersNumberSlot slot)
        {
            if (current != null)
                current.Unpick();

            current = slot;
            pannel.PlayersNumberChanged(current.number);
        }
    }
}
