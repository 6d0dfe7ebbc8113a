/*
 * A header-or-separator combo box entry that carries one callout style.
 */
using InteropDependencies.Annotations;
using WPFCommonControls.ViewModels;

namespace WPFCommonFiles.DataTypes
{
    public class CalloutStyleComboBoxItem : HeaderSeparatorItemBase
    {
        public CalloutStyle Style { get; set; }
    }
}
