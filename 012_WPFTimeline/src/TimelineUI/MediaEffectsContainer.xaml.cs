using System.Windows.Controls;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for MediaEffectsContainer.xaml
    /// </summary>
    public partial class MediaEffectsContainer : Grid
    {
        /// <summary>
        /// Only loads the XAML for the effect track list.
        /// </summary>
        public MediaEffectsContainer()
        {
            InitializeComponent();
        }
    }
}
