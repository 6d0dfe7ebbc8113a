/*
 * Watches mouse presses on the element it is attached to and decides which groups and keyframe
 * drawers stay open after a click. Each press clears the saved state, then collects the group
 * hosts found under the mouse at press, at every move while pressed and at release. It does this
 * through the target calculator and the media provider bound to it. On release, unless a marquee
 * rectangle was drawn, it tells the timeline's media manager to collapse every group not
 * collected. When no media and no group was hit, it also collapses every keyframe drawer except
 * the one for the media pressed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using WPFCommonControls.ExtensionMethods;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using IMediaViewModel = WPFTimeline.ViewModel.ViewModelBase.IMediaViewModel;
using IM = WPFTimeline.Interfaces;


namespace WPFTimeline.AttachedBehaviors
{
    public class LastIMediaHostClickedReporter : System.Windows.Interactivity.Behavior<FrameworkElement>
    {
        public static readonly DependencyProperty MediaMoverTargetCalculatorProperty = DependencyProperty.Register("MediaMoverTargetCalculator", typeof(IMediaMoverTargetCalculator), typeof(LastIMediaHostClickedReporter), new PropertyMetadata(null));
        public static readonly DependencyProperty MediaProviderProperty = DependencyProperty.Register("MediaProvider", typeof(IM.IMediaProvider), typeof(LastIMediaHostClickedReporter), new PropertyMetadata(null));

        private FrameworkElement _attachedElement;
        private IMediaViewModel _OriginalMediaInteractedWith;
        /// <summary>
        /// Group hosts touched during the current press, kept without duplicates, and handed to
        /// CollapseAllOtherGroups on release.
        /// </summary>
        private List<IM.IMediaHost> _MediaHostsInteractedWith;
        private bool _mouseDown;
        /// <summary>
        /// Latched once a marquee is drawn, and cleared only by the next press through
        /// resetInteractionInfo.
        /// </summary>
        private bool _marqueSelect;

        public IMediaMoverTargetCalculator MediaMoverTargetCalculator
        {
            get { return (IMediaMoverTargetCalculator)GetValue(MediaMoverTargetCalculatorProperty); }
            set { SetValue(MediaMoverTargetCalculatorProperty, value); }
        }

        public IM.IMediaProvider MediaProvider
        {
            get { return (IM.IMediaProvider)GetValue(MediaProviderProperty); }
            set { SetValue(MediaProviderProperty, value); }
        }

        protected override void OnAttached()
        {
            _attachedElement = AssociatedObject;
            // The handledEventsToo argument is true, so these handlers still run when child
            // controls have already marked the mouse events handled.
            _attachedElement.AddHandler(Mouse.MouseDownEvent, new MouseButtonEventHandler(AttachedElementMouseDown), true);
            _attachedElement.AddHandler(Mouse.MouseUpEvent, new MouseButtonEventHandler(AttachedElementMouseUp), true);
            _attachedElement.AddHandler(Mouse.MouseMoveEvent, new MouseEventHandler(AttachedElementMouseMove), true);
            _mouseDown = false;
            _marqueSelect = false;
            _MediaHostsInteractedWith = new List<IM.IMediaHost>();
        }

        private WPFTimeline.ViewModel.TimelineViewModel.TimelineViewModel TimelineVM
        { get { return _attachedElement.DataContext as WPFTimeline.ViewModel.TimelineViewModel.TimelineViewModel; } }

        private Point MousePosition
        { get { return _attachedElement.GetRelativeMousePosition(); } }

        /// <summary>
        /// Pixel X divided by pixels per frame, rounded to nearest with ties to even by
        /// Convert.ToInt64: X 305 at 2 pixels per frame gives 152.5, which becomes frame 152.
        /// </summary>
        private long GlobalTimeOfMouse
        { get { return Convert.ToInt64(MousePosition.X / TimelineVM.PixelsPerFrameProvider.PixelsPerFrame); } }

        private double TimelineHeight
        { get { return _attachedElement.ActualHeight; } }

        /// <summary>
        /// Converts the top-down mouse Y into an offset above the bottom edge: with a height of 400
        /// and a Y of 100 the offset is 300.
        /// </summary>
        private double MouseOffsetFromBottom
        { get { return TimelineHeight - MousePosition.Y; } }

        private void resetInteractionInfo()
        {
            _MediaHostsInteractedWith.Clear();
            _marqueSelect = false;
            _OriginalMediaInteractedWith = null;
        }

        private UnderMouseTargetInfo GetUnderMouseInfo()
            => MediaMoverTargetCalculator.GetTargetInfo(TrackInfoRetrievalDetails.RetrieveMediaUnderTarget, null, GlobalTimeOfMouse, MouseOffsetFromBottom, TimelineHeight);

        private UnderMouseTargetInfo checkForGroupsUnderMouse()
        {
            var under = GetUnderMouseInfo();
            if (under != null)
            {
                // Maps the host under the mouse back to its media. A host that is not a group
                // yields null and records nothing.
                var group_under = MediaProvider.MediaFromMediaHost(under.MediaHostUnderTarget) as GroupViewModel;
                if (group_under != null && !_MediaHostsInteractedWith.Contains(group_under.MediaHostViewModel))
                {
                    _MediaHostsInteractedWith.Add(group_under.MediaHostViewModel);
                }
            }
            return under;
        }

        private void AttachedElementMouseDown(object sender, EventArgs e)
        {
            _mouseDown = true;
            resetInteractionInfo();//Always start with no saved interactions

            // The pressed point's group counts as interacted with, and the media under it is saved
            // for the keyframe drawer step on release.
            var under = checkForGroupsUnderMouse();
            if (under != null)
            {
                _OriginalMediaInteractedWith = under.MediaUnderTarget;
            }
        }

        private void AttachedElementMouseMove(object sender, EventArgs e)
        {
            var vm = TimelineVM;
            // Once a marquee is latched, moves stop collecting groups, so groups crossed by the
            // rectangle are not kept open.
            if (vm == null || !_mouseDown || _marqueSelect) { return; }
            //check if we are marqueeing to avoid removing selection on marqee clicks
            if (vm.MultiSelectRectangleManager.HasDrawn())
                _marqueSelect = true;

            //Check for groups under mouse with every mouse move to catch when a drag is performed while the mouse is down
            checkForGroupsUnderMouse();
        }

        private void AttachedElementMouseUp(object sender, EventArgs e)
        {
            // Cleared before the marquee early return so later moves, which need a press in
            // progress, are ignored either way.
            _mouseDown = false;

            //Don't remove selection on marquee clicks
            if (_marqueSelect) { return; }

            // The release point is checked again so a group under the release also counts. A null
            // result leaves every group and drawer as it is.
            var under = checkForGroupsUnderMouse();
            if (under != null)
            {
                //Collapse all groups except the one that was interacted with
                TimelineVM.MediaManager.CollapseAllOtherGroups(_MediaHostsInteractedWith);

                //Only close keyframe drawers if nothing else was interacted with
                if (under.MediaUnderTarget == null && !_MediaHostsInteractedWith.Any())
                {
                    TimelineVM.MediaManager.CollapseAllOtherKeyframeDrawers(_OriginalMediaInteractedWith);
                }
            }
        }
    }
}
