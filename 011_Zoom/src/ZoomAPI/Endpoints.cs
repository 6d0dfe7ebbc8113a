/*
 * Builds the URLs the plugin calls: the OAuth authorization page, the auth-connection service's
 * key and token addresses, and the user recordings and summary endpoints. Base addresses come from
 * application settings. The auth-connection base and the client id depend instead on a
 * server-environment string: "dev" and "stage" get fixed values, and any other value, null
 * included, falls to the default. All members are static and build their strings on each access,
 * so a changed setting shows up in the next URL built.
 */
using System;
using Zoom.Properties;

namespace Zoom.ZoomAPI
{
    public static class Endpoints
    {
        //As of Now these are same for all Environments
        #region Zoom-Constants

        private static string ZoomURL => Settings.Default.ZoomUrl;
        private static string ZoomAPIURL => Settings.Default.ZoomApiUrl;

        private static string AuthenticationEndpoint => ZoomURL + "/oauth";
        private static string UserRecordingsEndpoint => ZoomAPIURL + "/v2/users/me/recordings";
        private static string UserSummaryEndpoint => ZoomAPIURL + "/v2/users/me";

        #endregion

        #region AuthConnection

        private const string AccessTokenEndpoint = "api/v1/Auth/token";
        private const string PublicKeyEndpoint = ".well-known/jwks.json";

        #endregion

        /// <summary>
        /// Authorization-code request with a SHA-256 code challenge. Only the redirect URI is
        /// percent-escaped; the challenge and client id are inserted as given. ClientId returns
        /// object, so interpolation uses its ToString().
        /// </summary>
        public static string LoginURL(string codeChallenge, string serverEnv) => $"{AuthenticationEndpoint}/authorize?response_type=code&client_id={ClientId(serverEnv)}&code_challenge={codeChallenge}&code_challenge_method=sha256&redirect_uri={Uri.EscapeDataString(Constants.RedirectUrl)}";
        private static object ClientId(string serverEnv)
        {
            // "stage" returns the same client id as "dev".
            switch (serverEnv)
            {
                case "dev": return "<DEV_CLIENT_ID>";
                case "stage": return "<DEV_CLIENT_ID>";
                default: return "<CLIENT_ID>";
            }
        }

        #region AuthConnection Modifiable EndPoint 

        /// <summary>
        /// AuthConnection URL Changes according to environment
        /// </summary>
        private static string AuthConnectionUrl(string serverEnv)
        {
            // The fixed bases end in "/", which PublicKeyURL and TokenRequestURL rely on because
            // their relative paths start without one.
            switch (serverEnv)
            {
                case "dev": return "https://api.cloud.vendor-dev.example/auth-connection/";
                case "stage": return "https://api.cloud.vendor-stage.example/auth-connection/";
                default: return Settings.Default.AuthConnectionUrl;
            }
        }
        public static string PublicKeyURL(string serverEnv)
        {
            return AuthConnectionUrl(serverEnv) + PublicKeyEndpoint;
        }

        public static string TokenRequestURL(string serverEnv)
        {
            return AuthConnectionUrl(serverEnv) + AccessTokenEndpoint;
        }

        #endregion


        /// <summary>
        /// With from=A, to=B and an empty token this gives
        /// ".../v2/users/me/recordings?from=A&amp;to=B". A null or empty token adds no
        /// next_page_token parameter.
        /// </summary>
        public static string UserRecordingUrl(string from, string to, string nextPageToken)
        {
            string path = $"{UserRecordingsEndpoint}?from={from}&to={to}";
            if (!string.IsNullOrEmpty(nextPageToken))
            {
                path += "&next_page_token=" + nextPageToken;
            }

            return path;
        }

        public static string UserSummaryUrl
        {
            get => UserSummaryEndpoint;
        }
    }

    public static class GrantTypes
    {
        public static string AuthorizationCode = "authorization_code";
        public static string RefreshToken = "refresh_token";
    }

    public static class TokenRequestContentParameters
    {
        public static string GrantType => "grant_type";
        public static string EncryptedSessionKey => "encrypted_session_key";
        public static string EncryptedPayload => "encrypted_payload";
        public static string RedirectUri => "redirect_uri";
        public static string CodeVerifier => "code_verifier";
    }
}
