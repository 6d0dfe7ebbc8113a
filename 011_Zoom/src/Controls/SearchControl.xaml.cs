/*
 * Exposes the search term, label and menu tooltip as dependency properties so XAML can bind to
 * them, and its click handler empties the search term.
 */
using System.Windows;
using System.Windows.Controls;

namespace Zoom.Controls
{
    /// <summary>
    /// This control is in charge of 2 major things:
    ///     1) Allowing the user to search
    ///     2) Allowing the user to access their search history.
    /// </summary>
    public partial class SearchControl : UserControl
    {
        /// <summary>
        /// Defaults to an empty string rather than null, so SearchTerm reads as "" until something
        /// sets it.
        /// </summary>
        public static readonly DependencyProperty SearchTermProperty = DependencyProperty.Register(
            "SearchTerm",
            typeof(string),
            typeof(SearchControl),
            new PropertyMetadata(string.Empty));

        public static readonly DependencyProperty SearchLabelProperty = DependencyProperty.Register(
            "SearchLabel",
            typeof(string),
            typeof(SearchControl),
            new PropertyMetadata(string.Empty));

        /// <summary>
        /// Unlike the term and label, the tooltip defaults to null.
        /// </summary>
        public static readonly DependencyProperty SearchMenuToolTipProperty = DependencyProperty.Register(
            "SearchMenuToolTip",
            typeof(string),
            typeof(SearchControl),
            new PropertyMetadata(null));

        public string SearchTerm
        {
            get => GetValue(SearchTermProperty) as string;
            set => SetValue(SearchTermProperty, value);
        }

        public string SearchLabel
        {
            get => GetValue(SearchLabelProperty) as string;
            set => SetValue(SearchLabelProperty, value);
        }

        public string SearchMenuToolTip
        {
            get => GetValue(SearchMenuToolTipProperty) as string;

            set => SetValue(SearchMenuToolTipProperty, value);
        }

        public SearchControl()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Assigning through the SearchTerm setter goes via SetValue, so anything bound to the
        /// dependency property sees the cleared value, not just this control's own text.
        /// </summary>
        private void OnClearButtonClicked(object sender, RoutedEventArgs e)
        {
            SearchTerm = string.Empty;
        }
    }
}
