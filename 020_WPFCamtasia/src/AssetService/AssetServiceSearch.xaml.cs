/*
 * Declares a WPF user control for asset search input that exposes a search term, a
 * free-assets-only flag, a safe-search flag and a label as dependency properties, so XAML can
 * bind, style or animate them. Each CLR property wraps its registered field, and the constructor
 * loads the control's markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.AssetService
{
    public partial class AssetServiceSearch : UserControl
    {
        /// <summary>
        /// Defaults are an empty string for the term and label, false for free-only and true for
        /// safe search; no change callbacks are registered, so setting a value runs no code here.
        /// </summary>
        public static readonly DependencyProperty SearchTermProperty = DependencyProperty.Register(nameof(SearchTerm), typeof(string),
            typeof(AssetServiceSearch), new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty FreeAssetsOnlyProperty = DependencyProperty.Register(nameof(FreeAssetsOnly), typeof(bool),
            typeof(AssetServiceSearch), new PropertyMetadata(false));

        public static readonly DependencyProperty SafeSearchProperty = DependencyProperty.Register(nameof(SafeSearch), typeof(bool),
            typeof(AssetServiceSearch), new PropertyMetadata(true));

        public static readonly DependencyProperty SearchLabelProperty = DependencyProperty.Register(nameof(SearchLabel), typeof(string),
            typeof(AssetServiceSearch), new PropertyMetadata(string.Empty));

        public AssetServiceSearch()
        {
            InitializeComponent();
        }

        public string SearchTerm
        {
            // Bindings and styles set the dependency property directly and bypass these accessors,
            // so any logic added to them would not run in those cases.
            get => (string)GetValue(SearchTermProperty);
            set => SetValue(SearchTermProperty, value);
        }

        public bool FreeAssetsOnly
        {
            get => (bool)GetValue(FreeAssetsOnlyProperty);
            set => SetValue(FreeAssetsOnlyProperty, value);
        }

        public bool SafeSearch
        {
            get => (bool)GetValue(SafeSearchProperty);
            set => SetValue(SafeSearchProperty, value);
        }

        public string SearchLabel
        {
            get => (string)GetValue(SearchLabelProperty);
            set => SetValue(SearchLabelProperty, value);
        }
    }
}
