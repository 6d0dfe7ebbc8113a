using System.Windows;
using WPFTimeline.CustomControls;
using WPFTimeline.Markers;

namespace WPFTimeline.TimelineUI.Markers
{
    /// <summary>
    /// Interaction logic for MarkerFlag.xaml
    /// </summary>
    public partial class MarkerFlag : ParameterFlag
    {
        /// <summary>
        /// The <see cref="MarkerManager"/> associated with this item.
        /// </summary>
        public static readonly DependencyProperty MarkerManagerProperty =
            DependencyProperty.Register(nameof(MarkerManager),
                typeof(MarkerManager),
                typeof(MarkerFlag));

        /// <summary>
        /// Default constructor for <see cref="MarkerFlag"/>
        /// </summary>
        public MarkerFlag() => InitializeComponent();
        
        /// <summary>
        /// The <see cref="MarkerManager"/> associated with this item.
        /// </summary>
        public MarkerManager MarkerManager
        {
            // This is a dependency property so that the marker manager can be set by binding from
            // XAML.
            get => (MarkerManager)GetValue(MarkerManagerProperty);
            set => SetValue(MarkerManagerProperty, value);
        }
    }
}
