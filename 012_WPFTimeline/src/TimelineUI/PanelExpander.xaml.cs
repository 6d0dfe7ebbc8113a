using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// The PanelExpander class is used in MediaViews to expand or collapse its internal contents. 
    /// </summary>
    public partial class PanelExpander
    {
        /// <summary>
        /// All expand and collapse behaviour is defined in the markup.
        /// </summary>
        public PanelExpander()
        {
            InitializeComponent();
        }
    }
}
