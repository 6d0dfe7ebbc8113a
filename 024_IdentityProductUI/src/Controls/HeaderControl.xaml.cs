using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Identity.Product.UI.Controls
{
    /// <summary>
    /// Interaction logic for HeaderControl.xaml
    /// </summary>
    public partial class HeaderControl
    {
        /// <summary>
        /// mandatory dependency property for proper ICommand for close request handling
        /// </summary>
        public static readonly DependencyProperty CloseWindowCommandProperty = DependencyProperty.Register(nameof(CloseWindowCommand), typeof(ICommand), typeof(HeaderControl));

        /// <summary>
        /// The close command has no default, so it must be bound for the close action to do
        /// anything.
        /// </summary>
        public HeaderControl()
        {            
            InitializeComponent();
        }

        public ICommand CloseWindowCommand
        {
            get { return (ICommand)GetValue(CloseWindowCommandProperty); }
            set { SetValue(CloseWindowCommandProperty, value); }
        }
    }
}
