using System.Collections.ObjectModel;
using System.Windows.Input;
using Identity.Product.UI.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
    /// <summary>
    /// The keys (or other items) the user picks one of in the item selection window.
    /// </summary>
    public sealed class ItemSelectionViewModel : ViewModelBase
    {
        public ItemSelectionViewModel(IUserAction userAction)
        {
            NeedHelpCommand = new RelayCommand(() => userAction?.NeedHelp());
        }

        public ProductViewModel ProductVm { get; } = new ProductViewModel();

        public ObservableCollection<Item> Items { get; } = new ObservableCollection<Item>();

        public ICommand NeedHelpCommand { get; }
    }
}
