/*
 * A user control with a string Count dependency property, empty by default, that uses itself as
 * its DataContext.
 */
using System.Windows;
using System.Windows.Controls;

namespace WPFCamtasia.UI
{
    public partial class DragCount : UserControl
    {
        public static readonly DependencyProperty CountProperty = DependencyProperty.Register(
            "Count",
            typeof(string),
            typeof(DragCount),
            new PropertyMetadata(string.Empty));

        public string Count
        {
            get { return (string) GetValue(CountProperty); }
            set { SetValue(CountProperty, value); }
        }

        public DragCount()
        {
            InitializeComponent();
            // Lets the XAML bind to Count directly, but replaces any DataContext inherited from
            // the parent.
            DataContext = this;
        }
    }
}
