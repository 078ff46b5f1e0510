using System.Collections.Generic;
using UnityEngine;

namespace Rendania.View
{
    /// <summary>
    /// Menu scene sprites; race icons are indexed by the race's int value.
    /// </summary>
    public class MenuGraphicReferences : HexMB, IMenuGraphicReferences
    {
        public static IMenuGraphicReferences Instance { get; private set; }

        public List<Sprite> raceIcons;

        private void Awake()
        {
            Instance = this;
        }

        private void OnDestroy()
        {
            if (ReferenceEquals(Instance, this))
                Instance = null;
        }

        public Sprite GetIconFor(Race race)
        {
            return raceIcons[(int)race];
        }
    }
}
