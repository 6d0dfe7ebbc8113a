using System;

namespace NeverTranslateNS;

// marks strings never to be translated
static class NeverTranslateClass
{
    /// <summary>
    /// Returns the input unchanged; the call itself is the marker.
    /// </summary>
    public static string NeverTranslate(string s) => s;
    public static FormattableString NeverTranslateFmt(FormattableString s) => s;
}
