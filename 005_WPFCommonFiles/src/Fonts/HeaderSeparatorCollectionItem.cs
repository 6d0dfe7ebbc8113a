/*
 * Describes a source menu entry (a header, a separator or a command item with text) along with its
 * child entries. FontFamilyCollectionExtender converts these into menu view models.
 */
using System.Collections.Generic;
using System.Windows.Input;

namespace WPFCommonFiles.Fonts
{
    public class HeaderSeparatorCollectionItem
    {
        public bool IsHeader { get; set; }
        public bool IsSeparator { get; set; }
        public ICommand Command { get; set; }
        /// <summary>
        /// StringVal starts as an empty string rather than null, and IsEnabled starts as true.
        /// </summary>
        public string StringVal { get; set; } = string.Empty;
        public bool IsEnabled { get; set; } = true;
        public List<HeaderSeparatorCollectionItem> SubcollectionItems { get; } = [];

        public bool ShouldEscapeUnderscores { get; set; }
    }
}
