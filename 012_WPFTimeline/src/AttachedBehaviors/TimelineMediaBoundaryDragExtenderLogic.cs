/*
 * Coordinates a mouse drag on one edge of a media clip by passing each drag event to a list of
 * modifiers, one created by each supplied factory module. Mouse positions become a whole number of
 * frames moved since the drag began, corrected by the horizontal offset changes reported during
 * the drag. The expected order is DragStarted, then DragDelta and HorizontalOffsetChanged as the
 * drag proceeds, and DragCompleted at the end, which also resets the offset. The cursor comes from
 * a changer built by the first registered cursor factory module, or stays the default when none is
 * registered.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ObsaDex.ExtensibilityFramework.Composition;
using WPFCommonControls.ExtensionMethods;
using WPFCommonFiles.DataTypes;
using WPFTimeline.Extensibility;
using WPFTimeline.Interfaces;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using DragPosition = InteropDependencies.Timeline.DragPosition;
using WPFCommonFiles.Interfaces;

namespace WPFTimeline.AttachedBehaviors
{
    public class TimelineMediaBoundaryDragExtenderLogic
    {
        private readonly DragPosition _dragPosition;
        private readonly IMediaMetadata _mediaMetadata;
        private readonly IPixelsPerFrameProvider _pixelsPerFrameProvider;
        private readonly ITimelineMediaBoundaryCursorChanger _cursorChanger;

        /// <summary>
        /// Filled once in the constructor in module order; every drag event visits the modifiers in
        /// that order.
        /// </summary>
        private readonly List<ITimelineMediaBoundaryModifier> _timelineMediaBoundaryModifiers =
            new List<ITimelineMediaBoundaryModifier>();

        private double _initialPosition;

        /// <summary>
        /// Sum of the horizontal deltas reported since the last DragCompleted.
        /// </summary>
        private double _horizontalOffset;

        public TimelineMediaBoundaryDragExtenderLogic(DragPosition dragPosition, IMediaMetadata mediaMetadata,
            ISnaplineManager snaplineManager, IPixelsPerFrameProvider pixelsPerFrameProvider,
            IEnumerable<ITimelineMediaBoundaryModifierFactoryModule> timelineMediaBoundaryModifierFactoryModules)
        {
            // snaplineManager is not stored here but handed to each modifier factory, so it is
            // checked up front.
            if (snaplineManager == null)
            {
                throw new ArgumentNullException(nameof(snaplineManager));
            }

            if (timelineMediaBoundaryModifierFactoryModules == null)
            {
                throw new ArgumentNullException(nameof(timelineMediaBoundaryModifierFactoryModules));
            }

            _dragPosition = dragPosition;
            _mediaMetadata = mediaMetadata ?? throw new ArgumentNullException(nameof(mediaMetadata));
            _pixelsPerFrameProvider = pixelsPerFrameProvider ?? throw new ArgumentNullException(nameof(pixelsPerFrameProvider));

            foreach (var timelineMediaBoundaryModifierFactoryModule in timelineMediaBoundaryModifierFactoryModules)
            {
                _timelineMediaBoundaryModifiers.Add(
                    timelineMediaBoundaryModifierFactoryModule.CreateModifier(dragPosition, mediaMetadata,
                        snaplineManager));
            }

            // Only the first registered cursor changer factory is used; with none, _cursorChanger
            // stays null and MouseMove returns the default cursor.
            var timelineMediaBoundaryCursorChangerFactoryModule =
                FeatureProvider.Instance.GetModules<ITimelineMediaBoundaryCursorChangerFactoryModule>().FirstOrDefault();

            _cursorChanger = timelineMediaBoundaryCursorChangerFactoryModule?.CreateCursorChanger();
        }

        public void DragStarted(double initialMouseX, bool isShiftDown)
        {
            _initialPosition = initialMouseX;
            foreach (var timelineMediaBoundaryModifier in _timelineMediaBoundaryModifiers)
            {
                timelineMediaBoundaryModifier.ModifyBegin(isShiftDown);
            }
        }

        public void DragDelta(double currentMouseX)
        {
            // Example: start 200, offset 30, mouse at 250 and 2 pixels per frame give (250 - 170)
            // / 2 = 40 frames.
            var cumulativeTranslateX = _initialPosition - _horizontalOffset;
            var cumulativeFrames = (currentMouseX - cumulativeTranslateX) / _pixelsPerFrameProvider.PixelsPerFrame;
            foreach (var timelineMediaBoundaryModifier in _timelineMediaBoundaryModifiers)
            {
                // The cast truncates toward zero, so 2.9 frames becomes 2 and -2.9 becomes -2.
                timelineMediaBoundaryModifier.ModifyCumulativeDelta((long)cumulativeFrames);
            }
        }

        public void DragCompleted(bool canceled)
        {
            foreach (var timelineMediaBoundaryModifier in _timelineMediaBoundaryModifiers)
            {
                if (canceled)
                {
                    timelineMediaBoundaryModifier.ModifyCanceled();
                }
                else
                {
                    timelineMediaBoundaryModifier.ModifyCompleted();
                }
            }
            // Clears the offset for the next drag; DragStarted sets _initialPosition anew.
            _horizontalOffset = 0;
        }

        public Cursor MouseMove(Cursor defaultCursor, bool isShiftDown)
        {
            // Falls back to the default cursor when no changer exists or the changer returns null.
            return _cursorChanger?.Change(defaultCursor, _mediaMetadata.MediaId, _dragPosition, isShiftDown) ??
                   defaultCursor;
        }

        public void HorizontalOffsetChanged(double horizontalDelta)
        {
            _horizontalOffset += horizontalDelta;
        }
    }
}
