/*
 * Collapses other keyframe drawers when a click on the timeline surface is released over empty
 * space. Mouse down records the media under the pointer, and mouse move notes whether the
 * multi-select rectangle has started drawing. Mouse up, unless a rectangle drag happened, asks the
 * target calculator again. When nothing is under the pointer, it calls
 * CollapseAllOtherKeyframeDrawers with the media from mouse down. The handlers share three fields
 * and rely on the down, move, up order.
 */
#region Using Directives

using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.Interfaces;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.MediaViewModel;
using WPFTimeline.ViewModel.TimelineViewModel;
using Point = System.Windows.Point;

#endregion //Using Directives

namespace WPFTimeline.AttachedBehaviors
{
    /// <summary>
    ///     Updates the DrawerManager When a Media has been selected after the click.
    /// </summary>
    public class CloseEffectDrawersOnClickBehavior : Microsoft.Xaml.Behaviors.Behavior<FrameworkElement>
    {
        #region Private Data

        /// <summary>
        /// Media under the pointer at mouse down, or null when the press hit none; passed as the
        /// argument to CollapseAllOtherKeyframeDrawers on release.
        /// </summary>
        private ViewModel.ViewModelBase.IMediaViewModel _originalMediaInteractedWith;
        private bool _mouseDown;
        /// <summary>
        /// Once true, the rest of this press is treated as a rectangle selection and the release
        /// does nothing.
        /// </summary>
        private bool _multiSelectRectDragStarted;

        #endregion //Private Data

        #region DependencyProperties

        /// <summary>
        /// Each of these dependencies is dereferenced by the mouse handlers without a null check,
        /// so all must be set before mouse events arrive.
        /// </summary>
        public static readonly DependencyProperty MediaMoverTargetCalculatorProperty =
            DependencyProperty.Register(
                nameof(MediaMoverTargetCalculator),
                typeof(IMediaMoverTargetCalculator), typeof(CloseEffectDrawersOnClickBehavior),
                new PropertyMetadata(null));

        public static readonly DependencyProperty MultiSelectRectangleManagerProperty =
            DependencyProperty.Register(
                nameof(MultiSelectRectangleManager),
                typeof(MultiSelectRectangleManager), typeof(CloseEffectDrawersOnClickBehavior),
                new PropertyMetadata(null));

        public static readonly DependencyProperty MediaManagerProperty =
            DependencyProperty.Register(
                nameof(MediaManager),
                typeof(IMediaManager), typeof(CloseEffectDrawersOnClickBehavior),
                new PropertyMetadata(null));

        public static readonly DependencyProperty PixelsPerFrameProviderProperty =
            DependencyProperty.Register(
                nameof(PixelsPerFrameProvider),
                typeof(IPixelsPerFrameProvider), typeof(CloseEffectDrawersOnClickBehavior),
                new PropertyMetadata(null));

        public static readonly DependencyProperty TimelineTabContainerViewModelProperty =
            DependencyProperty.Register(
                nameof(TimelineTabContainerViewModel),
                typeof(ITimelineTabContainerViewModel), typeof(CloseEffectDrawersOnClickBehavior),
                new PropertyMetadata(null));

        public IMediaMoverTargetCalculator MediaMoverTargetCalculator
        {
            get => (IMediaMoverTargetCalculator)GetValue(MediaMoverTargetCalculatorProperty);
            set => SetValue(MediaMoverTargetCalculatorProperty, value);
        }

        public MultiSelectRectangleManager MultiSelectRectangleManager
        {
            get => (MultiSelectRectangleManager)GetValue(MultiSelectRectangleManagerProperty);
            set => SetValue(MultiSelectRectangleManagerProperty, value);
        }

        public IMediaManager MediaManager
        {
            get => (IMediaManager)GetValue(MediaManagerProperty);
            set => SetValue(MediaManagerProperty, value);
        }

        public IPixelsPerFrameProvider PixelsPerFrameProvider
        {
            get => (IPixelsPerFrameProvider)GetValue(PixelsPerFrameProviderProperty);
            set => SetValue(PixelsPerFrameProviderProperty, value);
        }

        public ITimelineTabContainerViewModel TimelineTabContainerViewModel
        {
            get => (ITimelineTabContainerViewModel)GetValue(TimelineTabContainerViewModelProperty);
            set => SetValue(TimelineTabContainerViewModelProperty, value);
        }

        #endregion //DependencyProperties

        private Point MousePosition => AssociatedObject.GetRelativeMousePosition();

        /// <summary>
        /// Mouse X over the timeline converted to time units by the pixels-per-frame provider.
        /// </summary>
        private long GlobalTimeOfMouse => PixelsPerFrameProvider.PixelsToTimeUnits(MousePosition.X);

        private double TimelineHeight => AssociatedObject.ActualHeight;

        /// <summary>
        /// Vertical position measured up from the bottom edge: a 200 px tall timeline with the
        /// mouse at Y 150 gives 50.
        /// </summary>
        private double MouseOffsetFromBottom => TimelineHeight - MousePosition.Y;

        /// <summary>
        /// Called on each mouse down, so rectangle and media state from the previous press never
        /// carries into the next.
        /// </summary>
        private void resetInteractionInfo()
        {
            _multiSelectRectDragStarted = false;
            _originalMediaInteractedWith = null;
        }

        private UnderMouseTargetInfo GetUnderMouseInfo()
        {
            // Asks only for the media under the target in the active media host, at the time and
            // bottom offset of the current mouse position; the result may be null.
            return MediaMoverTargetCalculator.GetTargetInfo(UnderMouseTargetInfoRetrievalDetails.RetrieveMediaUnderTarget,
                                          TimelineTabContainerViewModel.ActiveMediaHost,
                                          GlobalTimeOfMouse,
                                          MouseOffsetFromBottom);
        }

        private void AttachedElementMouseDown(object sender, System.EventArgs e)
        {
            _mouseDown = true;
            resetInteractionInfo();

            var info = GetUnderMouseInfo();
            if (info is not null)
                _originalMediaInteractedWith = info.MediaUnderTarget;
        }

        private void AttachedElementMouseMove(object sender, System.EventArgs e)
        {
            if (AssociatedObject.DataContext is null
                || !_mouseDown
                || _multiSelectRectDragStarted)
                return;


            // Checked on every move of a press until it first reports a drawn rectangle; after
            // that the early return above stops further checks.
            if (MultiSelectRectangleManager.HasDrawn())
                _multiSelectRectDragStarted = true;
        }

        private void AttachedElementMouseUp(object sender, System.EventArgs e)
        {
            // Cleared before the early return, so later moves without a press are ignored.
            _mouseDown = false;

            if (_multiSelectRectDragStarted)
                return;

            var info = GetUnderMouseInfo();
            // The property pattern needs a non-null result whose MediaUnderTarget is null, so a
            // null result from the calculator collapses nothing.
            if (info is { MediaUnderTarget: null })
                MediaManager.CollapseAllOtherKeyframeDrawers(_originalMediaInteractedWith);
        }

        protected override void OnAttached()
        {
            // Passing true registers for events already marked handled, so presses consumed by
            // child controls still reach these handlers.
            AssociatedObject.AddHandler(UIElement.MouseDownEvent, new MouseButtonEventHandler(AttachedElementMouseDown), true);
            AssociatedObject.AddHandler(UIElement.MouseUpEvent, new MouseButtonEventHandler(AttachedElementMouseUp), true);
            AssociatedObject.AddHandler(UIElement.MouseMoveEvent, new MouseEventHandler(AttachedElementMouseMove), true);

            _mouseDown = _multiSelectRectDragStarted = false;
        }
    }
}
