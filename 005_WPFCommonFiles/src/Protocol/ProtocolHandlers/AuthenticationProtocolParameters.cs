/*
 * Supplies the parts of the authentication protocol: the edition-specific scheme, the
 * "authenticate" path, the "code" query key and the "v1" version. The logout parameters reuse this
 * scheme.
 */
using EditionConstantsCS;
using NeverTranslateNS;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public static class AuthenticationProtocolParameters
    {
        public static string ProtocolScheme
        {
            get { return EditionConstants.AuthenticationProtocolScheme; }
        }

        public static string ProtocolPath
        {
            get { return NeverTranslateClass.NeverTranslate("authenticate"); }
        }

        public static string AuthCodeKey
        {
            get { return NeverTranslateClass.NeverTranslate("code"); }
        }

        public static string CompatibleVersion
        {
            get { return NeverTranslateClass.NeverTranslate("v1"); }
        }

        public static string FormattedRedirectUri
        {
            // Composes "<scheme>:///v1/authenticate"; the triple slash is the form the handlers
            // collapse to "//" before matching.
            get { return NeverTranslateClass.NeverTranslate($"{ProtocolScheme}:///{CompatibleVersion}/{ProtocolPath}"); }
        }
    }
}
