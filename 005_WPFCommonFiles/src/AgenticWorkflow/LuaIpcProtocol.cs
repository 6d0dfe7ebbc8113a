using NeverTranslateNS;

namespace WPFCommonFiles.AgenticWorkflow
{
    /// <summary>
    /// Messages are framed between a start and end marker; both sides must use the same strings, so
    /// changing one breaks the exchange.
    /// </summary>
    public static class LuaIpcProtocol
    {
        // Markers for Lua request from UI
        public static readonly string RequestStartMarker = NeverTranslateClass.NeverTranslate("__CAMTASIA_LUA_REQUEST__");
        public static readonly string RequestEndMarker = NeverTranslateClass.NeverTranslate("__END_LUA_REQUEST__");

        // Markers for Lua response from Lua to UI
        public static readonly string ResponseStartMarker = NeverTranslateClass.NeverTranslate("__LUA_RESPONSE_START__");
        public static readonly string ResponseEndMarker = NeverTranslateClass.NeverTranslate("__LUA_RESPONSE_END__");

        // Suffix of the pipe name used for Lua requests
        public static readonly string LuaPipeSuffix = NeverTranslateClass.NeverTranslate("_LuaIpc");
    }
}
