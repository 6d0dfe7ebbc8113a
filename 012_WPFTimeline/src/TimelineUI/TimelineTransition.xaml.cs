#region Using Directives

using System.Windows;
using System.Windows.Automation;
using System.Windows.Controls;
using WPFCommonFiles;

#endregion // Using Directives

namespace WPFTimeline.TimelineUI
{
    /// <summary>
    /// Interaction logic for TimelineTransition.xaml
    /// </summary>
    public partial class TimelineTransition : UserControl
    {
        #region Constructor

        /// <summary>
        /// Visual between clips; its layout is defined in the XAML.
        /// </summary>
        public TimelineTransition()
        {
            InitializeComponent();
        }

        #endregion // Constructor

        #region Observable Properties

        #region OnMediaEnd

        /// <summary>
        /// Tells which side of a clip this transition sits on.
        /// </summary>
        public bool OnMediaEnd
        {
            get { return (bool)GetValue(OnMediaEndProperty); }
            // Defaults to true per the metadata below, so a transition that never sets it is
            // treated as being at the media end.
            set { SetValue(OnMediaEndProperty, value); }
        }

        // Using a DependencyProperty as the backing store for OnMediaEnd.  This enables animation, styling, binding, etc...
        public static readonly DependencyProperty OnMediaEndProperty =
            DependencyProperty.Register("OnMediaEnd", typeof(bool), typeof(TimelineTransition), new PropertyMetadata(true));

        #endregion // OnMediaEnd

        #endregion // Observable Properties
    }
}
