/*
 * Combo box entry that carries a transition category beside the inherited display text and
 * separator flag.
 */
using WPFCommonControls.ViewModels;
using WPFCommonFiles.Transitions.Data;

namespace WPFCommonFiles.Transitions
{
    public class TransitionCategoryComboBoxItem : HeaderSeparatorItemBase
    {
        public TransitionCategory Category { get; set; }
    }
}
