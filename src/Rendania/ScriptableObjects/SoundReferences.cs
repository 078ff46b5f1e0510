/*
 * Holds the game's audio clips as one asset filled in the inspector and hands them out read-only
 * through ISoundReferences. AssetsService loads it from the resources under the name
 * SoundReferences and keeps that instance. The serialized fields carry the clips, the properties
 * below only return them, and GetPickSoundFor chooses among the per-race pick clips.
 */
using UnityEngine;

namespace Rendania.ScriptableObjects
{
    [CreateAssetMenu(menuName = "Hex/Settings/SoundReferences")]
    public class SoundReferences : ScriptableObject, ISoundReferences
    {
        public AudioClip buttonClick;
        public AudioClip ambient;

        public AudioClip musicFight;
        public AudioClip musicLight;
        public AudioClip musicMenu;
        public AudioClip musicShift;

        /// <summary>
        /// These per-race pick clips have no properties of their own and are reached only through
        /// GetPickSoundFor.
        /// </summary>
        public AudioClip svarogPick;
        public AudioClip devanaPick;
        public AudioClip nyjaPick;
        public AudioClip velesPick;

        public AudioClip unitArrival;
        public AudioClip unitEmptyCityCapture;
        public AudioClip unitCityCapture;
        public AudioClip unitMove;
        /// <summary>
        /// unitPick serves twice: as the UnitPick clip and as the fallback of GetPickSoundFor for
        /// any race without a case there.
        /// </summary>
        public AudioClip unitPick;
        public AudioClip unitAttackStart;
        public AudioClip unitAttackWon;
        public AudioClip unitAttackLost;

        public AudioClip yourTurn;
        public AudioClip gameLost;
        public AudioClip gameWon;

        public AudioClip skillRest;
        public AudioClip skillNyja;
        public AudioClip powerup;

        public AudioClip ButtonClick => buttonClick;
        public AudioClip Ambient => ambient;

        /// <summary>
        /// Races without a pick sound of their own, such as Neutral, use the generic unit pick.
        /// </summary>
        public AudioClip GetPickSoundFor(Race race)
        {
            // Giving another race its own pick sound needs both a field and a case here; without
            // the case that race keeps getting unitPick. For example, Race.Veles returns
            // velesPick, while a race with no case returns the same clip as UnitPick.
            switch (race)
            {
                case Race.Svarog:
                    return svarogPick;
                case Race.Devana:
                    return devanaPick;
                case Race.Nyja:
                    return nyjaPick;
                case Race.Veles:
                    return velesPick;
                default:
                    return unitPick;
            }
        }

        public AudioClip MusicFight => musicFight;
        public AudioClip MusicLight => musicLight;
        public AudioClip MusicMenu => musicMenu;
        public AudioClip MusicShift => musicShift;

        public AudioClip UnitArrival => unitArrival;
        public AudioClip UnitEmptyCityCapture => unitEmptyCityCapture;
        public AudioClip UnitCityCapture => unitCityCapture;
        public AudioClip UnitMove => unitMove;
        public AudioClip UnitPick => unitPick;
        public AudioClip UnitAttackStart => unitAttackStart;
        public AudioClip UnitAttackWon => unitAttackWon;
        public AudioClip UnitAttackLost => unitAttackLost;

        public AudioClip YourTurn => yourTurn;
        public AudioClip GameLost => gameLost;
        public AudioClip GameWon => gameWon;

        public AudioClip SkillRest => skillRest;
        public AudioClip SkillNyja => skillNyja;
        public AudioClip Powerup => powerup;
    }
}
