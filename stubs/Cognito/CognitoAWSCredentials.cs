// Stands in for Amazon.CognitoIdentity.CognitoAWSCredentials: a local sign-in with no network, its identity id kept in PlayerPrefs.
using System;
using Amazon.Runtime;
using UnityEngine;

namespace Amazon.CognitoIdentity
{
    public class CognitoAWSCredentials : AWSCredentials
    {
        const string IdentityKey = "CognitoIdentityId";

        readonly RegionEndpoint region;

        public CognitoAWSCredentials(string identityPoolId, RegionEndpoint region) => this.region = region;

        /// <summary>Fixed local keys; the local DynamoDB stand-in accepts any.</summary>
        public override ImmutableCredentials GetCredentials() => new ImmutableCredentials("local", "local", null);

        /// <summary>"&lt;region&gt;:&lt;guid&gt;", made once and kept across runs.</summary>
        public string GetIdentityId()
        {
            var id = PlayerPrefs.GetString(IdentityKey);
            if (string.IsNullOrEmpty(id))
            {
                id = region.SystemName + ":" + Guid.NewGuid();
                PlayerPrefs.SetString(IdentityKey, id);
                PlayerPrefs.Save();
            }
            return id;
        }
    }
}
