using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// Interaction logic for QuickPropertiesCalloutControl.xaml
    /// </summary>
    public partial class QuickPropertiesCalloutControl : Grid // Not a UserControl, See styles QuickPropertiesArrowControl has same height
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertiesCalloutControl"/> class.
        /// </summary>
        public QuickPropertiesCalloutControl()
        {
            // This derives from Grid so that it shares its height with the arrow control.
            InitializeComponent();
        }
    }
}
