using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;

namespace WPFPropertiesPanel.QuickProperties
{
    /// <summary>
    /// A grid that shows the quick properties of an arrow. It is animated to appear
    /// when the user is over the area of interest.
    /// </summary>
    public partial class QuickPropertiesArrowControl : Grid // Not a UserControl due to matching all the rectangle callout dimensions below
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="QuickPropertiesArrowControl"/> class.
        /// </summary>
        public QuickPropertiesArrowControl()
        {
            // This control derives from Grid so that its sizing can match the callout quick
            // properties controls.
            InitializeComponent();
        }
    }
}
