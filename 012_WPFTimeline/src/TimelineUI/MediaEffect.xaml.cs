using System.Windows.Controls;

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for MediaEffect.xaml
    /// </summary>
    public partial class MediaEffect : UserControl
    {
        /// <summary>
        /// Only loads the XAML; visual states are driven from the markup.
        /// </summary>
        public MediaEffect()
        {
            InitializeComponent();
        }
    }
}
