/*
 * Key-value preferences for int, bool, float and string values. Each getter takes an optional
 * default argument.
 */
namespace Rendania.Services
{
    public interface IPrefsService : IService
    {
        void SetInt(string key, int value);

        void SetBool(string key, bool value);

        void SetFloat(string key, float value);

        void SetString(string key, string value);

        int GetInt(string key, int def = 0);

        bool GetBool(string key, bool def = false);

        float GetFloat(string key, float def = 0);

        string GetString(string key, string def = "");
    }
}
