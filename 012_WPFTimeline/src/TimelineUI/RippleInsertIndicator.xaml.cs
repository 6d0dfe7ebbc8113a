using System.Windows;
using System.Windows.Controls;
namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for RippleInsertIndicator.xaml
    /// </summary>
    public partial class RippleInsertIndicator
    {
        /// <summary>
        /// DependencyProperty that is true if the RippleInsertIndicator is over a Media's trim edge.
        /// </summary>
        public static readonly DependencyProperty OverTrimEdgeProperty =
            DependencyProperty.Register("OverTrimEdge",
                typeof(bool),
                typeof(RippleInsertIndicator),
                new PropertyMetadata(false));


        /// <summary>
        /// OverTrimEdge starts false, so the indicator shows its normal state until a binding sets
        /// it.
        /// </summary>
        public RippleInsertIndicator()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Wraps OverTrimEdgeProperty so bindings, styles and triggers can drive the trim-edge
        /// state from the markup.
        /// </summary>
        public bool OverTrimEdge
        {
            get => (bool)GetValue(OverTrimEdgeProperty);
            set => SetValue(OverTrimEdgeProperty, value);
        }
    }
}
