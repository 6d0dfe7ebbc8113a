/*
 * User control that exposes a single bindable InfoText string through a dependency property. Its
 * constructor loads the markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Identity.Product.UI.Controls
{
    public partial class InfoControl : UserControl
    {
        /// <summary>
        /// Empty metadata leaves the default value at null.
        /// </summary>
        public static readonly DependencyProperty InfoTextProperty = DependencyProperty.Register(nameof(InfoText),
            typeof(string), typeof(InfoControl), new PropertyMetadata());
        public string InfoText
        {
            get { return (string)GetValue(InfoTextProperty); }
            set { SetValue(InfoTextProperty, value); }
        }

        public InfoControl()
        {            
            InitializeComponent();
        }
    }
}
