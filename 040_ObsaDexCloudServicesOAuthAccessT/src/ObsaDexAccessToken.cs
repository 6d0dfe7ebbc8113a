/*
 * A full token, which adds the refresh token to the client-safe token; it can be copied, or turned
 * into a client-safe token without the refresh token after a scope check.
 */
using System.Text.Json.Serialization;

namespace ObsaDex.CloudServices.OAuthAccessTokenProvider
{
    public class ObsaDexAccessToken : ObsaDexPublicClientSafeAccessToken
    {
        public string RefreshToken { get; set; }

        /// <summary>
        /// Copies each property into a new object; the strings are shared, which is harmless
        /// because strings are immutable. A new property must be added here and in
        /// ToPublicClientSafeAccessToken.
        /// </summary>
        public ObsaDexAccessToken Clone()
        {
            return new ObsaDexAccessToken
            {
                AccessToken = AccessToken,
                CreationTime = CreationTime,
                DisplayName = DisplayName,
                EmailAddress = EmailAddress,
                ExpiresIn = ExpiresIn,
                IsActivated = IsActivated,
                Scope = Scope,
                ObsadexId = ObsadexId,
                TokenType = TokenType,
                ClientId = ClientId,
                ClientGroupId = ClientGroupId,
                RefreshToken = RefreshToken
            };
        }

        /// <summary>
        /// Removes the refresh token
        /// </summary>
        public ObsaDexPublicClientSafeAccessToken ToPublicClientSafeAccessToken()
        {
            // Refuses to hand out a token whose scope is not client-safe, throwing
            // InvalidScopeException instead of silently dropping scopes.
            if (!ScopeValidator.IsClientSafeScope(Scope))
            {
                throw new InvalidScopeException($"Attempted to make client-safe access token with non-client-safe scope {Scope}");
            }
            return new ObsaDexPublicClientSafeAccessToken
            {
                AccessToken = AccessToken,
                CreationTime = CreationTime,
                DisplayName = DisplayName,
                EmailAddress = EmailAddress,
                ExpiresIn = ExpiresIn,
                IsActivated = IsActivated,
                Scope = Scope,
                ObsadexId = ObsadexId,
                TokenType = TokenType,

                ClientId = ClientId,
                ClientGroupId = ClientGroupId
            };
        }
    }
}
