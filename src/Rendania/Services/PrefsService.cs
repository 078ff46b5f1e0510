/*
 * Wraps the engine's PlayerPrefs store with typed setters and getters keyed by string; every
 * setter writes and saves at once, and each getter returns the given default when the key is
 * absent.
 */
using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// Keeps values in the engine's PlayerPrefs; a bool is stored as the int 1 or 0.
    /// </summary>
    public class PrefsService : Service, IPrefsService
    {
        public void SetInt(string key, int value)
        {
            PlayerPrefs.SetInt(key, value);
            PlayerPrefs.Save();
        }

        public void SetBool(string key, bool value)
        {
            // Routed through SetInt so a bool is also saved immediately.
            SetInt(key, value ? 1 : 0);
        }

        public void SetFloat(string key, float value)
        {
            PlayerPrefs.SetFloat(key, value);
            PlayerPrefs.Save();
        }

        public void SetString(string key, string value)
        {
            PlayerPrefs.SetString(key, value);
            PlayerPrefs.Save();
        }

        public int GetInt(string key, int def = 0)
        {
            return PlayerPrefs.GetInt(key, def);
        }

        public bool GetBool(string key, bool def = false)
        {
            // The default is mapped to 1 or 0 so a missing key yields def, and any nonzero int
            // reads true: a stored 2 gives true.
            return PlayerPrefs.GetInt(key, def ? 1 : 0) != 0;
        }

        public float GetFloat(string key, float def = 0)
        {
            return PlayerPrefs.GetFloat(key, def);
        }

        public string GetString(string key, string def = "")
        {
            return PlayerPrefs.GetString(key, def);
        }
    }
}
