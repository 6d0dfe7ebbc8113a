using System;
using NeverTranslateNS;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Extensibility.Contexts;
using WPFTimeline.Extensibility.Contexts;
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.Extensibility
{
    /// <summary>
    /// This class detects when keys are down required to extend the frames on a timeline media.
    /// </summary>
    public class ShouldCreateExtendFrameRule : IExtendFrameRule
    {
        private readonly IKeyboardAppContext _keyboard;

        private readonly ITimelineMediaBoundaryModificationInProgressContext _modificationInProgress;

        private readonly IFrameExtenderAppContext _frameExtender ;
        
        public ShouldCreateExtendFrameRule(IKeyboardAppContext keyboard, ITimelineMediaBoundaryModificationInProgressContext modificationInProgress, IFrameExtenderAppContext frameExtender)
        {
            _keyboard = keyboard;
            _modificationInProgress = modificationInProgress;
            _frameExtender = frameExtender;

            if (_keyboard == null)
            {
                throw new ArgumentNullException("keyboard",NeverTranslateClass.NeverTranslate("KeyboardAppContext must not be null"));
            }

            if (_modificationInProgress == null)
            {
                throw new ArgumentNullException("modificationInProgress", NeverTranslateClass.NeverTranslate("TimelineMediaBoundaryModificationInProgressContext must not be null"));
            }

            if (_frameExtender == null)
            {
                throw new ArgumentNullException("frameExtender", NeverTranslateClass.NeverTranslate("FrameExtenderAppContext must not be null"));
            }
        }

        /// <summary>
        /// Returns true if the Alt key is down and the media can have its edges extended
        /// </summary>
        public bool ShouldExtend(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode)
        {
            // The Alt check comes first, so the extend contexts are queried only while Alt is
            // held.
            return IsAltDown() && IsMediaExtendable(mediaId, dragPosition, isRippleMode);
        }

        /// <summary>
        /// Determines if the Alt key pressed.
        /// </summary>
        /// <returns>True if the Alt key Pressed</returns>
        private bool IsAltDown()
        {
            return _keyboard.GetModifiers().HasFlag(System.Windows.Input.ModifierKeys.Alt);
        }

        /// <summary>
        /// Determine of the media is extendable
        /// </summary>
        /// <returns>True if it is extendable</returns>
        private bool IsMediaExtendable(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode)
        {
            // An edge already being modified by an earlier extension is not offered for extending
            // again until that modification is cleared.
            return !_modificationInProgress.IsModificationInProgress(dragPosition) && _frameExtender.CanEdgeExtendFrame(mediaId, dragPosition, isRippleMode);
        }
    }
}
