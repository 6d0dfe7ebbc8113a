/*
 * Holds the host name "output", which marks a protocol string for the output handler.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public static class OutputProtocolParameters
    {
        public static string ProtocolHost
        {
            get { return NeverTranslateClass.NeverTranslate("output"); }
        }
    }
}
