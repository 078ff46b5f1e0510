/*
 * Editor-created asset holding a list of tip strings.
 */
using UnityEngine;

namespace Rendania.ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/Tips")]
    public class TipsInfo : ScriptableObject
    {
        public string[] tips;
    }
}
