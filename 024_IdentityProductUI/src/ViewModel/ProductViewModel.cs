/*
 * Carries the product details the licensing screens show and the one action tied to them, buying.
 * The parameterless constructor builds BuyCommand, and the other constructor chains to it before
 * storing the action. The lambdas read the field only when they run, so they see the stored
 * action. Language keeps no value of its own; it reads and sets the process UI culture.
 */
using System.Globalization;
using System.Windows.Input;
using System.Windows.Media;
using Identity.Product.UI.Interfaces;
using WPFCommonViewModel.Command;
using WPFCommonViewModel.ViewModel;

namespace Identity.Product.UI.ViewModel
{
    /// <summary>
    /// The product shown on the licensing screens: its name, icon, colours and the buy command.
    /// </summary>
    public sealed class ProductViewModel : ViewModelBase
    {
        private readonly IProductAction _productAction;

        public ProductViewModel()
        {
            // With no product action the command reports that it cannot execute, so a bound Buy
            // button stays disabled.
            BuyCommand = new RelayCommand(() => _productAction?.Purchase(), () => _productAction != null);
        }

        public ProductViewModel(IProductAction productAction) : this()
        {
            _productAction = productAction;
        }

        public string Name { get; set; }

        public string Version { get; set; }

        public ImageSource Icon { get; set; }

        public ProductColors Colors { get; set; } = new ProductColors();

        public ICommand BuyCommand { get; }

        /// <summary>
        /// Setting a language code switches the UI culture of the process.
        /// </summary>
        public string Language
        {
            get => CultureInfo.CurrentUICulture.Name;
            set
            {
                // An unknown culture name makes this constructor throw before any culture changes.
                var culture = new CultureInfo(value);
                CultureInfo.CurrentUICulture = culture;
                CultureInfo.DefaultThreadCurrentUICulture = culture;
                OnPropertyChanged();
            }
        }

        public sealed class ProductColors
        {
            public Brush AccountDropdownCornerColorBrush { get; set; }

            public Brush TextColor { get; set; }

            public Brush LinkColorOverride { get; set; }
        }
    }
}
