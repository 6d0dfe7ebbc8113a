/*
 * Items control for the media inside a timeline group; its constructor only loads its XAML-defined
 * content.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using WPFTimeline.ViewModel;
using WPFTimeline.CustomControls;

namespace WPFTimeline.TimelineUI
{
    public partial class TimelineGroupMediaContainer : ItemsControl
    {
        #region Constructors

        public TimelineGroupMediaContainer():base() { InitializeComponent(); }

        #endregion
    }
}
