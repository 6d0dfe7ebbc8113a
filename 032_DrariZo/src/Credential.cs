/*
 * Holds one saved OAuth token set (access token, its UTC issue time, refresh token, scope) as
 * read-only values. GoogleCredentials builds it for persisting and gets it back from
 * CredentialSerializer.
 */
using System;

namespace DrariZo
{
    public sealed class Credential
    {
        /// <summary>
        /// Newtonsoft.Json can rebuild this type through this constructor, matching parameter names
        /// to the JSON property names.
        /// </summary>
        public Credential(string accessToken, in DateTime accessTokenIssueDateUtc, string refreshToken, string scope)
        {
            AccessToken = accessToken;
            AccessTokenIssueDateUtc = accessTokenIssueDateUtc;
            RefreshToken = refreshToken;
            Scope = scope;
        }
        public string AccessToken { get; }
        public DateTime AccessTokenIssueDateUtc { get; }
        public string RefreshToken { get; }
        public string Scope { get; }
    }
}
