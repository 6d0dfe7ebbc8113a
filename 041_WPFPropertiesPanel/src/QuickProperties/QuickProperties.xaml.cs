using System.Windows;
using System.Windows.Controls;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A grid control hosting the content that shows the quick properties.
    /// </summary>
    public partial class QuickProperties : Grid
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickProperties"/> class.
        /// </summary>
        public QuickProperties()
        {
            // The layout is defined in XAML, and this code-behind only loads it.
            InitializeComponent();
        }
    }
}
