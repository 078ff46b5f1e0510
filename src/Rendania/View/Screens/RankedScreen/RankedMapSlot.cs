/*
 * Fills one ranked map entry with its name, miniature and player count. On click it records the
 * map as the requested map and then calls the callback. The entry is clickable, and its locked
 * label hidden, only when the map does not restrict races or the player owns the race the map
 * requires.
 */
using System;
using TMPro;
using UnityEngine.Events;
using UnityEngine.UI;

namespace Rendania.View.Screens.RankedScreen
{
    public class RankedMapSlot : HexMB
    {
        public Button           button;
        public Image            mapMiniature;
        public TextMeshProUGUI  players;
        public TextMeshProUGUI  mapName;
        public TextMeshProUGUI  raceLocked;

        private Model.MapModel  map;

        public void             Setup(Model.MapModel map, Action<Model.MapModel> onClick)
        {
            this.map = map;
            SetupMap();
            SetupButton(onClick);
            SetupLockedText();
            gameObject.SetActive(true);
        }

        public void             SetupMap()
        {
            mapName.text = map.DisplayName;
            mapMiniature.sprite = map.Miniature;
            // Example: a map with 4 actors reads "4 players".
            players.text = CalculatePlayers() + " players";
        }

        private int             CalculatePlayers()
        {
            return map.ActorsCount;
        }

        private void            SetupButton(Action<Model.MapModel> onClick)
        {
            button.interactable = Available();

            button.onClick.AddListener(delegate ()
            {
                // The map request is recorded before the callback, so the code reacting to the
                // pick already sees this map.
                MapService.SetMapRequest(map);
                onClick(map);
            });
        }

        private void            SetupLockedText()
        {
            raceLocked.gameObject.SetActive(!Available());
        }

        private bool            Available()
        {
            return !MapModelService.RacesRestrictedFor(map) ||
                    PlayerStateService.RaceOwned(MapModelService.PlayersRaceFor(map));
        }
    }
}
