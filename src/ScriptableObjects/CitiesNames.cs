using UnityEngine;

namespace ScriptableObjects
{
    /// <summary>
    /// Every city of a map gets a different name, so each list must be longer than the most cities
    /// of its kind on any map.
    /// </summary>
    [CreateAssetMenu(menuName = "Hex/Settings/CitiesNames")]
    public class CitiesNames : ScriptableObject
    {
        public string[] Towns =
        {
            "Bielomir", "Zvenislav", "Lisogor", "Krasnovod", "Dobrozhin", "Chernodol", "Volkoslav", "Zarechin",
            "Svetomir", "Ozerograd", "Mirolesk", "Gorislav", "Rusodol", "Stepomir", "Yasenograd", "Kalinodol",
            "Berezomir", "Sosnograd", "Dubrolesk", "Lipomir", "Zlatodol", "Vetrogor", "Khmeloslav", "Topolodol",
            "Ravnomir", "Medvezhin", "Sokolograd", "Orlodol", "Gribomir", "Ryabinodol", "Kamenoslav", "Borograd",
            "Tikhomir", "Zhitodol", "Prilesk", "Vereskograd", "Lugomir", "Snezhodol", "Rodnoslav", "Studenogor",
            "Bystrodol", "Glinomir", "Volnograd", "Tumanovets"
        };

        public string[] Capitals =
        {
            "Knyazhemir", "Tsaregor", "Vladislavets", "Gromograd", "Prestolnik", "Zlatovlad", "Velikodol", "Svyatomir"
        };
    }
}
