using System.Windows;
using System.Windows.Controls;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// The StitchObject class is the UserControl used for stitching two media together. 
    /// </summary>
    public partial class StitchObject
    {
        /// <summary>
        /// Only loads the markup; the stitching control is defined there.
        /// </summary>
        public StitchObject()
        {
            InitializeComponent();
        }
    }
}
