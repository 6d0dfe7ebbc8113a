/*
 * Extends HeaderSeparatorItemBase with a SearchText string for font-family list items.
 */
using WPFCommonControls.ViewModels;

namespace WPFCommonFiles.Fonts
{
    public class FontFamilyItemViewModel
        : HeaderSeparatorItemBase
    {
        public string SearchText { get; set; }
    }
}
