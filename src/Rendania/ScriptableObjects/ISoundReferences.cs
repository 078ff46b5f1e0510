/*
 * Audio clip lookup: clips for button clicks and ambient sound, four music tracks, unit move,
 * pick, arrival, capture and attack stages, turn and game-result cues, and skill and power-up
 * sounds. Race-specific pick sounds come from GetPickSoundFor, while UnitPick is a single shared
 * clip.
 */
using UnityEngine;
using UnityEngine.Serialization;

namespace Rendania.ScriptableObjects
{
    public interface ISoundReferences
    {
        AudioClip ButtonClick { get; }

        AudioClip Ambient { get; }

        AudioClip GetPickSoundFor(Race race);

        /// <summary>
        /// ISettings carries CitiesPercentageToChangeMusic and GameResultPopupMusicDelay alongside
        /// these music clips.
        /// </summary>
        AudioClip MusicFight { get; }
        
        AudioClip MusicLight { get; }
        
        AudioClip MusicMenu { get; }

        AudioClip MusicShift { get;}
        
        AudioClip UnitArrival  { get; }
        
        AudioClip UnitEmptyCityCapture { get;  }
        
        AudioClip UnitCityCapture { get;  }
        
        AudioClip UnitMove { get;  }
        
        AudioClip UnitPick { get; }
        
        AudioClip UnitAttackStart { get;  }
        
        AudioClip UnitAttackWon { get;  }
        
        AudioClip UnitAttackLost { get; }
        
        AudioClip YourTurn { get;  }
        
        AudioClip GameLost { get;  }
        
        AudioClip GameWon { get;  }

        AudioClip SkillRest { get;  }

        AudioClip SkillNyja { get;  }
        
        AudioClip Powerup { get;  }
    }
}
