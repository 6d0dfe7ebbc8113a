/*
 * Wraps a list in a user control that exposes ItemsSource and ItemContainerStyle as dependency
 * properties. A parent can then bind the items and their container style from XAML, and both
 * properties default to null.
 */
using System.Collections;
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.Library
{
    /// <summary>
    /// Interaction logic for LibraryListView.xaml
    /// </summary>
    public partial class LibraryListView : UserControl
    {
        public LibraryListView()
        {
            InitializeComponent();
        }

        public Style ItemContainerStyle
        {
            get => (Style)GetValue(ItemContainerStyleProperty);
            set => SetValue(ItemContainerStyleProperty, value);
        }

        public IEnumerable ItemsSource
        {
            get => (IEnumerable)GetValue(ItemsSourceProperty);
            set => SetValue(ItemsSourceProperty, value);
        }

        /// <summary>
        /// No change callback is registered for either property, so nothing in this class reacts
        /// when a value changes.
        /// </summary>
        public static readonly DependencyProperty ItemContainerStyleProperty =
            DependencyProperty.Register(nameof(ItemContainerStyle), typeof(Style), typeof(LibraryListView), new PropertyMetadata(null));

        public static readonly DependencyProperty ItemsSourceProperty =
            DependencyProperty.Register(nameof(ItemsSource), typeof(IEnumerable), typeof(LibraryListView), new PropertyMetadata(null));
    }
}
