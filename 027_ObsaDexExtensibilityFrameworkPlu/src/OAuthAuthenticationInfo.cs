using Routines.Utils;

namespace ObsaDex.ExtensibilityFramework.Plugins
{
    /// <summary>
    /// The OAuth credentials of the signed-in user, kept encrypted until a request needs them.
    /// </summary>
    public class OAuthAuthenticationInfo
    {
        public SecureCredential AccessToken { get; set; }
    }
}
