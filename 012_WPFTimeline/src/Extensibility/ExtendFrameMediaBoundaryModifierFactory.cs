using System;
using WPFCommonFiles.Extensibility.Contexts;
using WPFTimeline.AttachedBehaviors;
using WPFTimeline.Extensibility.Contexts;
using WPFTimeline.ViewModel;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.Extensibility
{
    /// <summary>
    /// This class is used by the DragTimelineMediaBoundaryRule to create a diverted ExtendFrameTimelineMediaBoundaryModifier if
    /// certain keys are held while dragging the edge of a timeline media. 
    /// </summary>
    public class ExtendFrameMediaBoundaryModifierFactory : ITimelineMediaBoundaryModifierFactoryModule
    {
        private readonly IMediaTrimmerAppContext _trimmerAppContext;

        private readonly IFrameExtenderAppContext _frameExtenderAppContext;

        private readonly IExtendFrameRule _whenShouldExtendingOccur;

        private readonly ITimelineMediaBoundaryModificationInProgressContext _timelineMediaBoundaryModificationInProgressContext;

        private readonly ICommandHistoryAppContext _commandHistoryAppContext;

        public ExtendFrameMediaBoundaryModifierFactory(
            IMediaTrimmerAppContext trimmerAppContext,
            IFrameExtenderAppContext frameExtenderAppContext,
            IExtendFrameRule whenShouldExtendingOccur,
            ITimelineMediaBoundaryModificationInProgressContext timelineMediaBoundaryModificationInProgressContext,
            ICommandHistoryAppContext commandHistoryAppContext)
        {
            _trimmerAppContext = trimmerAppContext ?? throw new ArgumentNullException("trimmerAppContext");
            _frameExtenderAppContext = frameExtenderAppContext ?? throw new ArgumentNullException("frameExtenderAppContext");
            _whenShouldExtendingOccur = whenShouldExtendingOccur ?? throw new ArgumentNullException("whenShouldExtendingOccur");
            _timelineMediaBoundaryModificationInProgressContext = timelineMediaBoundaryModificationInProgressContext ?? throw new ArgumentNullException("timelineMediaBoundaryModificationInProgressContext");
            _commandHistoryAppContext = commandHistoryAppContext ?? throw new ArgumentNullException("commandHistoryAppContext");
        }

        /// <summary>
        /// Creates a boundary modifier that extends the edge frame of the media, wrapping the default boundary modifier.
        /// </summary>
        /// <param name="dragPosition">The drag position</param>
        /// <param name="mediaMetadata">The media metadata</param>
        /// <param name="snaplineManager">THe snapline manager</param>
        /// <returns>The created boundary modifier</returns>
        public ITimelineMediaBoundaryModifier CreateModifier(DragPosition dragPosition, IMediaMetadata mediaMetadata,
                                                             ISnaplineManager snaplineManager)
        {
            // A new trimming modifier is built for every drag and wrapped, so the wrapper can fall
            // back to normal trimming whenever extending does not apply.
            return new ExtendFrameTimelineMediaEdgeModifier(new MediaBoundaryModifierBehaviorLogic(dragPosition, mediaMetadata, snaplineManager, _trimmerAppContext), _frameExtenderAppContext, _whenShouldExtendingOccur, dragPosition, _timelineMediaBoundaryModificationInProgressContext, mediaMetadata, _commandHistoryAppContext);
        }
    }
}
