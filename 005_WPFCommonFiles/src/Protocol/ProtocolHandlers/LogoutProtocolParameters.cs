/*
 * Defines the logout protocol parts, which are the authentication scheme, the "logout" path and
 * the "v1" version, and composes them into a redirect URI.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public static class LogoutProtocolParameters
    {
        public static string ProtocolScheme
        {
            get { return AuthenticationProtocolParameters.ProtocolScheme; }
        }

        public static string ProtocolPath
        {
            get { return NeverTranslateClass.NeverTranslate("logout"); }
        }

        public static string CompatibleVersion
        {
            get { return NeverTranslateClass.NeverTranslate("v1"); }
        }

        public static string FormattedRedirectUri
        {
            // Yields "<scheme>:///v1/logout", which differs from the authentication redirect only
            // in its last segment.
            get { return NeverTranslateClass.NeverTranslate($"{ProtocolScheme}:///{CompatibleVersion}/{ProtocolPath}"); }
        }
    }
}
