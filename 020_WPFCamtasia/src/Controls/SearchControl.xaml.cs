using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.Controls
{
    /// <summary>
    /// Interaction logic for SearchControl.xaml
    /// </summary>
    public partial class SearchControl : UserControl
    {
        /// <summary>
        /// SearchTerm property
        /// </summary>
        public static readonly DependencyProperty SearchTermProperty =
            DependencyProperty.Register("SearchTerm", typeof(string),
            typeof(SearchControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// SearchLabel property
        /// </summary>
        public static readonly DependencyProperty SearchLabelProperty =
            DependencyProperty.Register("SearchLabel", typeof(string),
            typeof(SearchControl), new PropertyMetadata(string.Empty));

        /// <summary>
        /// SearchMenu property
        /// </summary>
        public static readonly DependencyProperty SearchMenuProperty =
            DependencyProperty.Register("SearchMenu", typeof(ContextMenu),
            typeof(SearchControl), new PropertyMetadata(null));

        /// <summary>
        /// SearchMenuToolTip property
        /// </summary>
        public static readonly DependencyProperty SearchMenuToolTipProperty =
           DependencyProperty.Register("SearchMenuToolTip", typeof(string),
           typeof(SearchControl), new PropertyMetadata(null));

        /// <summary>
        /// Initializes a new instance of the <see cref="SearchControl"/> class.
        /// </summary>
        public SearchControl()
        {
            // The XAML binds to these properties by element name, so no DataContext is needed.
            InitializeComponent();
        }

        /// <summary>
        /// Fetches or assigns the search term
        /// </summary>
        public string SearchTerm
        {
            // Starts as an empty string; the placeholder and clear button key off exactly "", so a
            // null term shows neither.
            get { return (string)GetValue(SearchTermProperty); }
            set { SetValue(SearchTermProperty, value); }
        }

        /// <summary>
        /// Fetches or assigns the label to use for this search control
        /// </summary>
        public string SearchLabel
        {
            get { return (string)GetValue(SearchLabelProperty); }
            set { SetValue(SearchLabelProperty, value); }
        }

        /// <summary>
        /// Fetches or assigns the menu content to use for refining the search
        /// </summary>
        public ContextMenu SearchMenu
        {
            // When null, the history toggle is collapsed by the XAML trigger.
            get { return (ContextMenu)GetValue(SearchMenuProperty); }
            set { SetValue(SearchMenuProperty, value); }
        }

        /// <summary>
        /// Fetches or assigns the tooltip to use for the search menu
        /// </summary>
        public string SearchMenuToolTip
        {
            get { return (string)GetValue(SearchMenuToolTipProperty); }
            set { SetValue(SearchMenuToolTipProperty, value); }
        }

        private void OnClearButtonClicked(object sender, RoutedEventArgs e)
        {
            // Empty, not null, so the placeholder reappears and the clear button hides.
            this.SearchTerm = string.Empty;
        }
    }
}
