using System.Collections.Generic;
using System.Linq;
using WPFCommonViewModel.ViewModel;

namespace WPFCommonFiles.CustomControls
{
    /// <summary>
    /// Implements both header and seperator options for the ToolPanelComboBox control's item source,
    /// useful for differing the style and functionality within the item content.
    /// </summary>
    public class HeaderSeparatorItemBase : ViewModelBase
    {
        public bool IsHeader { get; set; }
        public bool IsSeparator { get; set; }
        /// <summary>
        /// Display text of the entry; the font list puts the family name here.
        /// </summary>
        public string stringVal { get; set; }

        /// <summary>
        /// Returns enumerable items containing the default implementation of this data structure
        /// based off of a list of strings.
        /// </summary>
        /// <param name="strings"></param>
        /// <returns></returns>
        public static IEnumerable<HeaderSeparatorItemBase> GetHeaderSeparatorForStrings(IEnumerable<string> strings)
        {
            // Deferred: the items are created when the result is enumerated, and again each time
            // it is enumerated, so callers that need stable instances should materialize it.
            return strings.Select(s => new HeaderSeparatorItemBase { stringVal = s });
        }
    }
}
