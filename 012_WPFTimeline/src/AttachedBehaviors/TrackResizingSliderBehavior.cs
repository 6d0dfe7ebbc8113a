/*
 * Brackets each mouse press and release on a Slider with StartTrackResize(null) and EndTrackResize
 * on the timeline's track provider. No particular track is passed, and nothing happens while the
 * DataContext is not a TimelineViewModel.
 */
using System.Windows;
using System.Windows.Input;
using Microsoft.Xaml.Behaviors;
using WPFTimeline.ViewModel.TimelineViewModel;
using WPFTimeline.ViewModel.TrackViewModel;
using Slider = System.Windows.Controls.Slider;

namespace WPFTimeline.AttachedBehaviors;

public class TrackResizingSliderBehavior : Behavior<Slider>
{
    #region Methods 

    protected override void OnAttached()
    {
        _attachedElement = AssociatedObject;
        // The final true argument makes these handlers run even for events that the Slider's own
        // parts have already marked handled, so the press and the release are still seen.
        _attachedElement.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(AttachedElementMouseDown), true);
        _attachedElement.AddHandler(UIElement.MouseUpEvent, new MouseButtonEventHandler(AttachedElementMouseUp), true);
    }

    #endregion

    private void AttachedElementMouseDown(object sender, MouseButtonEventArgs e)
    {
        if (TimelineVM == null)
        {
            return;
        }

        TimelineVM.TrackProvider.StartTrackResize(null);
    }

    private void AttachedElementMouseUp(object sender, MouseButtonEventArgs e)
    {
        if (TimelineVM == null)
        {
            return;
        }

        TimelineVM.TrackProvider.EndTrackResize();
    }

    #region Properties 

    private TimelineViewModel TimelineVM => (TimelineViewModel)_attachedElement.DataContext;

    #endregion

    #region Member Data 

    private Slider _attachedElement;

    #endregion
}
