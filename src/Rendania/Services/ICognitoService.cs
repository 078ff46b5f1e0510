/*
 * Exposes the player id and the AWS Cognito region and credentials. It also offers typed reads and
 * writes of values addressed by a set name and a value name. Primitive and reference values use
 * separate setters, and GetRefValue is restricted to classes.
 */
using Amazon;
using Amazon.CognitoIdentity;
using TMPro;

namespace Rendania.Services
{
    public interface ICognitoService : IService
    {
        string PlayerId { get; }

        RegionEndpoint Region { get; }
        
        CognitoAWSCredentials Credentials { get;  }

        int GetIntValue(string setName, string valueName);

        float GetFloatValue(string setName, string valueName);

        string GetStringValue(string setName, string valueName);

        void SetPrimitiveValue<T>(string setName, string valueName, T value);

        void SetRefValue<T>(string setName, string valueName, T value);

        T GetRefValue<T>(string setName, string valueName) where T : class;
    }
}
