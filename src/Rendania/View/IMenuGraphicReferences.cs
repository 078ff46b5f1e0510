/*
 * Returns a menu Sprite icon for a given race.
 */
using UnityEngine;

namespace Rendania.View {
    public interface IMenuGraphicReferences {
        Sprite GetIconFor(Race race);
    }
}
