using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// Interaction logic for QuickPropertiesAudioControl.xaml
    /// </summary>
    public partial class QuickPropertiesAudioControl : Grid // Not a UserControl align height with QuickPropertiesCalloutControl
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertiesAudioControl"/> class.
        /// </summary>
        public QuickPropertiesAudioControl()
        {
            // This derives from Grid so that its height lines up with the callout control.
            InitializeComponent();
        }
    }
}
