using System.Diagnostics.CodeAnalysis;
using System.Windows;

namespace WPFCommonFiles.Wrappers
{
    /// <summary>
    /// Exclude because this legacy code is not going to be touched at this time.
    /// </summary>
    [ExcludeFromCodeCoverage]
    public class ClipboardWrapper : IClipboard
    {
        /// <summary>
        /// Reports only whether the clipboard holds text; the contents are never read here.
        /// </summary>
        public bool ContainsText()
        {
            return Clipboard.ContainsText();
        }
    }
}
