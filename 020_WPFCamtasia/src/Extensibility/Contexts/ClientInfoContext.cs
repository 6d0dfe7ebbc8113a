/*
 * Answers plugin credential requests with a fixed OAuth client and three scopes for one plugin id,
 * and with null for every other id.
 */
using System.Collections.Generic;
using NeverTranslateNS;
using ObsaDex.ExtensibilityFramework;
using ObsaDex.ExtensibilityFramework.Plugins;

namespace WPFCamtasia.Extensibility.Contexts
{
    /// <summary>
    /// The pupose of this class is to support older generation plugins that are
    /// using the extensibility framework
    /// </summary>
    public class ClientInfoContext : IClientInfoContext
    {
        /// <summary>
        /// Compared by exact, case-sensitive string equality, braces included.
        /// </summary>
        private const string YoutubeOutputPluginGuid = "{841BFDCA-6A9A-4EBC-BC7E-194AA5DCE428}";

        public OAuthCredentials GetPluginCredentials(string pluginId)
        {
            if (pluginId == YoutubeOutputPluginGuid)
            {
                // A new credentials object is built on each call, and every value passes through
                // NeverTranslate.
                return new OAuthCredentials
                {
                    OAuthClientID = NeverTranslateClass.NeverTranslate("YOUR_GOOGLE_OAUTH_CLIENT_ID"),
                    OAuthClientSecret = NeverTranslateClass.NeverTranslate("YOUR_GOOGLE_OAUTH_CLIENT_SECRET"),
                    Scopes = new List<string>
                    {
                        NeverTranslateClass.NeverTranslate("https://www.googleapis.com/auth/youtube"),
                        NeverTranslateClass.NeverTranslate("https://www.googleapis.com/auth/youtubepartner"),
                        NeverTranslateClass.NeverTranslate("https://www.googleapis.com/auth/userinfo.email")
                    },
                };
            }

            // Callers must handle null for any other plugin id.
            return null;
        }
    }
}
