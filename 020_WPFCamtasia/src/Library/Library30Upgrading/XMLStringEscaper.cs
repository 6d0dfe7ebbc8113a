using System.Text.RegularExpressions;

namespace WPFCamtasia.Library.Library30Upgrading
{
    /// <summary>
    /// The 3.0 library wrote names into its XML files without escaping them; an ampersand that
    /// starts no character or entity reference becomes "&amp;amp;" so that XDocument can parse the text.
    /// </summary>
    public static class XMLStringEscaper
    {
        private static readonly Regex BareAmpersand = new Regex(@"&(?!(amp|lt|gt|quot|apos|#[0-9]+|#x[0-9a-fA-F]+);)");

        public static string ReplaceWithXMLEscapeCodes(string xml)
        {
            return BareAmpersand.Replace(xml, "&amp;");
        }
    }
}
