namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// Interaction logic for QuickPropertiesVisualControl.xaml
    /// </summary>
    public partial class QuickPropertiesVisualControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertiesVisualControl"/> class.
        /// </summary>
        public QuickPropertiesVisualControl()
        {
            // Named elements from the XAML exist only after this call.
            InitializeComponent();
        }
    }
}
