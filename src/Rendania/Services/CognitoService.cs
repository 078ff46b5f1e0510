/*
 * Gives the player a Cognito identity and stores small named values on the device. The region is
 * fixed at construction. Credentials is built from the region on first use, and PlayerId from
 * Credentials, so reading PlayerId first creates both. Every Get/Set pair goes through Key to
 * PrefsService, and values written with SetRefValue are read back with GetRefValue.
 */
using System;
using System.Globalization;
using Amazon;
using Amazon.CognitoIdentity;
using UnityEngine;

namespace Rendania.Services
{
    /// <summary>
    /// The player's identity from Cognito, and the player's named value sets, kept locally
    /// through PrefsService under "set.value" keys (references as JSON).
    /// </summary>
    public class CognitoService : Service, ICognitoService
    {
        private const string RegionVariable = "GAME_AWS_REGION";
        private const string DefaultRegion = "eu-central-1";
        private const string IdentityPoolVariable = "GAME_AWS_IDENTITY_POOL";

        private CognitoAWSCredentials credentials;
        private string playerId;

        public RegionEndpoint Region { get; }

        public CognitoService()
        {
            var region = Environment.GetEnvironmentVariable(RegionVariable);
            // The region is read once here, so changing GAME_AWS_REGION later has no effect on
            // this instance. An unset or empty variable falls back to DefaultRegion.
            Region = RegionEndpoint.GetBySystemName(string.IsNullOrEmpty(region) ? DefaultRegion : region);
        }

        public CognitoAWSCredentials Credentials
        {
            get
            {
                if (credentials == null)
                    credentials = new CognitoAWSCredentials(IdentityPoolId, Region);
                return credentials;
            }
        }

        public string PlayerId
        {
            get
            {
                // The id is cached once it is non-null; until then each read asks the credentials
                // again.
                if (playerId == null)
                    playerId = Credentials.GetIdentityId();
                return playerId;
            }
        }

        private string IdentityPoolId
        {
            get
            {
                var pool = Environment.GetEnvironmentVariable(IdentityPoolVariable);
                // When the variable is unset or empty, the pool id becomes the region's system
                // name plus ":local". For example, a region of eu-central-1 gives
                // "eu-central-1:local".
                return string.IsNullOrEmpty(pool) ? Region.SystemName + ":local" : pool;
            }
        }

        public int GetIntValue(string setName, string valueName)
        {
            return Services.PrefsService.GetInt(Key(setName, valueName));
        }

        public float GetFloatValue(string setName, string valueName)
        {
            return Services.PrefsService.GetFloat(Key(setName, valueName));
        }

        public string GetStringValue(string setName, string valueName)
        {
            return Services.PrefsService.GetString(Key(setName, valueName));
        }

        public void SetPrimitiveValue<T>(string setName, string valueName, T value)
        {
            var key = Key(setName, valueName);
            // Pattern matching on the boxed value picks the typed setter. Any other type, such as
            // a double or a string, is stored as its invariant-culture text, so 1.5 is written as
            // "1.5" on every locale. A null value becomes an empty string.
            switch (value)
            {
                case int i:
                    Services.PrefsService.SetInt(key, i);
                    break;
                case bool b:
                    Services.PrefsService.SetBool(key, b);
                    break;
                case float f:
                    Services.PrefsService.SetFloat(key, f);
                    break;
                default:
                    Services.PrefsService.SetString(key, Convert.ToString(value, CultureInfo.InvariantCulture));
                    break;
            }
        }

        public void SetRefValue<T>(string setName, string valueName, T value)
        {
            // A null is stored as an empty string, which GetRefValue reads back as null.
            Services.PrefsService.SetString(Key(setName, valueName), value == null ? string.Empty : JsonUtility.ToJson(value));
        }

        /// <summary>
        /// Null when nothing is stored.
        /// </summary>
        public T GetRefValue<T>(string setName, string valueName) where T : class
        {
            var json = Services.PrefsService.GetString(Key(setName, valueName));
            return string.IsNullOrEmpty(json) ? null : JsonUtility.FromJson<T>(json);
        }

        /// <summary>
        /// For example, Key("audio", "volume") gives "audio.volume".
        /// </summary>
        private static string Key(string setName, string valueName) => setName + "." + valueName;
    }
}
