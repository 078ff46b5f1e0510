using System.Collections.Generic;

namespace Rendania.View
{
    /// <summary>
    /// Hot-seat middle panel: a player count and one slot per player. The picked slot takes the
    /// races chosen in the race picker; play is enabled once every active slot has a race.
    /// </summary>
    public class MiddlePannelHotSeat : MiddlePannel
    {
        public PlayersNumberPicker playersNumberPicker;
        public List<PlayerSlot> playerSlots;

        private PickScreen pickScreen;
        private PlayerSlot current;

        /// <summary>
        /// Slots are cleared before the number picker reports its default count, which enables
        /// the slots and picks the first one.
        /// </summary>
        public override void Setup(PickScreen pickScreen)
        {
            this.pickScreen = pickScreen;
            current = null;

            foreach (PlayerSlot slot in playerSlots)
                slot.Setup(this);

            playersNumberPicker.Setup(this);
        }

        public override void RacePicked(Race race)
        {
            if (current != null)
                current.SetRace(race);

            ValidatePlay();
        }

        public override List<Race> GetRaces()
        {
            var races = new List<Race>();
            foreach (PlayerSlot slot in playerSlots)
            {
                if (slot.Active)
                    races.Add(slot.GetRace());
            }

            return races;
        }

        public Race GetPickedRace()
        {
            return pickScreen.racePicker.GetPickedRace();
        }

        public void PlayerSlotPicked(PlayerSlot slot)
        {
            if (current != null && current != slot)
                current.Unpick();

            current = slot;
            ValidatePlay();
        }

        /// <summary>
        /// The first count slots are enabled and the rest disabled; a picked slot that gets
        /// disabled hands the pick back to the first slot.
        /// </summary>
        public void PlayersNumberChanged(int number)
        {
            for (int i = 0; i < playerSlots.Count; i++)
            {
                if (i < number)
                    playerSlots[i].Enable();
                else
                    playerSlots[i].Disable();
            }

            if (current == null || !current.Active)
                playerSlots[0].Pick();

            ValidatePlay();
        }

        private void ValidatePlay()
        {
            bool ready = true;
            foreach (PlayerSlot slot in playerSlots)
            {
                if (slot.Active && !slot.Ready())
                    ready = false;
            }

            if (ready)
                pickScreen.playButton.Enable();
            else
                pickScreen.playButton.Disable();
        }
    }
}
