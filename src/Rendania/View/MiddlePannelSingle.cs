/*
 * Single-player version of the pick screen's middle panel: it shows the picked race's power icon
 * and description. It reports a one-item list holding the race picker's current choice as the
 * players' races. Setup must run first, because GetRaces reads the race picker through the stored
 * pick screen.
 */
using System;
using System.Collections.Generic;
using TMPro;
using UnityEngine.UI;


namespace Rendania.View
{
    public class MiddlePannelSingle : MiddlePannel
    {
        public Image        Avatar;
        public TextMeshProUGUI  Desc;

        private PickScreen  pickScreen;

        public override void    Setup(PickScreen pickScreen)
        {
            this.pickScreen = pickScreen;
        }

        public override void    RacePicked(Race race)
        {
            Avatar.sprite = AssetsReferences.GetPowerIconFor(race);
            Desc.text = GetText(GetTextKeyFor(race));
        }

        public override List<Race>   GetRaces()
        {
            List<Race>  list = new List<Race>();
            list.Add(pickScreen.racePicker.GetPickedRace());
            return list;
        }

        private string          GetTextKeyFor(Race race)
        {
            // Only the four listed races have description keys; any other value, such as
            // Race.None, throws.
            switch (race)
            {
                case Race.Svarog:
                    return Texts.PickScreen_Single_SvarogDesc;
                case Race.Devana:
                    return Texts.PickScreen_Single_DevanaDesc;
                case Race.Nyja:
                    return Texts.PickScreen_Single_NyjaDesc;
                case Race.Veles:
                    return Texts.PickScreen_Single_VelesDesc;
                default:
                    throw new NotImplementedException("Can't find text for: " + race);
            }
        }
    }
}
