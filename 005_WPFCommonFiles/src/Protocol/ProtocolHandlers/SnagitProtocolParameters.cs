/*
 * Holds the path that marks the import protocol string and the query key that carries its session
 * ID.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public static class SnagitProtocolParameters
    {
        public static string ProtocolPath
        {
            get { return NeverTranslateClass.NeverTranslate("obsadexSnagitImport"); }
        }

        public static string SessionIDKey
        {
            get { return NeverTranslateClass.NeverTranslate("sessionID"); }
        }
    }
}
