using Rendania.ScriptableObjects;
using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// Loads the sound references asset from the resources on first use.
    /// </summary>
    public class AssetsService : Service, IAssetsService
    {
        private const string SoundsResource = "SoundReferences";

        private SoundReferences sounds;

        public SoundReferences Sounds
        {
            get
            {
                if (sounds == null)
                    sounds = Resources.Load<SoundReferences>(SoundsResource);
                return sounds;
            }
        }
    }
}
