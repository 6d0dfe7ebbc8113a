/*
 * Supplies the protocol scheme name, a fixed lowercase literal, through a static property.
 */
using NeverTranslateNS;

namespace WPFCommonFiles.Protocol.ProtocolHandlers
{
    public static class CamtasiaProtocolParameters
    {
        public static string CamtasiaProtocolSchemeName => NeverTranslateClass.NeverTranslate("obsadexcamtasia");
    }
}
