using WPFCommonViewModel.ViewModel;

namespace WPFCommonControls.ViewModels
{
    /// <summary>
    /// An entry of a combo box or menu item source that can also be a header or a separator, so
    /// that the item template can style and enable each kind differently.
    /// </summary>
    public class HeaderSeparatorItemBase : ViewModelBase
    {
        public bool IsHeader { get; set; }

        public bool IsSeparator { get; set; }

        /// <summary>
        /// The text shown for the entry.
        /// </summary>
        public string StringVal { get; set; }
    }
}
