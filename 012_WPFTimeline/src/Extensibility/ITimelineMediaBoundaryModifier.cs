using System.Windows.Input;
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using WPFTimeline.ViewModel.SnaplineViewModel;
using WPFTimeline.ViewModel.ViewModelBase;
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.Extensibility
{
    /// <summary>
    /// Timeline has some media in it. When the user moves the left or right edge of some media we give
    /// plugins a chance to preform work to change the length of the media. We also give plugins a chance
    /// to modify the cursor shown over the left/right edge.
    ///
    /// The lifecycle is:
    ///   1) Plugin triggers the command to enable better cursors and get the plugin
    ///      ITimelineMediaBoundaryModifierFactory feature to be called when the edge is moved.
    ///   2) The user moves the left/right edge of a media.
    ///   3) Camtasia calls CreateModifier to obtain a ITimelineMediaBoundaryModifier instance.
    ///      If the media should be modified by this then return the ITimelineMediaBoundaryModifier
    ///      otherwise return null.
    ///   4) The media modification is the started calling ModifyBegin.
    ///   5) Camtasia calls the ModifyCumulativeDelta and the current state is passed down.
    ///   6) Camtasia calls ModifyCompleted which lets the plugin know it can finish its work.
    /// There is also potential for the plugin's ModifyCanceled method to be called
    /// as well as a possibility the CreateModifier is called twice in a row.
    /// 
    /// The cursors are gathered like so:
    /// 
    ///   [Plugin Command Executed] -> [Set IsModifyingCursor = true] ->  
    ///   [Camtasia asks all ITimelineMediaBoundaryCursorChangerFactoryModule for ITimelineMediaBoundaryCursorChanger]
    ///   -> [Camtasia changes the cursor] -> When work completed
    ///   ->  [Set IsModifyingCursor = false];
    /// 
    /// Similarly the modifier trimming works like this:
    ///   [Plugin Command Executed] -> Set IsModifying = true] ->
    ///   [Camtasia asks all ITimelineMediaBoundaryModifierFactoryModule for ITimelineMediaBoundaryModifier]
    ///   -> When work completed ->  [Set IsModifying = false];
    /// </summary>
    public interface ITimelineMediaBoundaryModifierFactoryModule : IFeatureModule
    {
        /// <summary>
        /// Create an handler that is passed the information about a media whose boundary is being modified.
        /// </summary>
        /// <param name="dragPosition">The edge of media being modified (left or right)</param>
        /// <param name="mediaMetadata">The meta data attached to the media</param>
        /// <param name="snaplineManager">Current snapline manager</param>
        /// <returns></returns>
        ITimelineMediaBoundaryModifier CreateModifier(DragPosition dragPosition, 
            IMediaMetadata mediaMetadata,
            ISnaplineManager snaplineManager);
    }

    /// <summary>
    /// Called in the order ModifyBegin, ModifyCumulativeDelta any number of times, then either
    /// ModifyCompleted or ModifyCanceled.
    /// </summary>
    public interface ITimelineMediaBoundaryModifier
    {
        /// <summary>
        /// Modification process has started. Gives the plugin a chance to do any preparation work
        /// as well as show a UI that can be updated as the media boundary is modified.
        /// </summary>
        /// <param name="isShiftDown">Is the user holding down the shift key?</param>
        void ModifyBegin(bool isShiftDown);

        /// <summary>
        /// During the boundary editing process this is called multiple times.
        /// Indicates how many frames the user has changed the boundary.
        /// </summary>
        /// <param name="totalFramesChangedDuringCurrentModification"></param>
        void ModifyCumulativeDelta(long totalFramesChangedDuringCurrentModification);

        /// <summary>
        /// Modification process is now complete. All plugins are asked about boundary handling even if
        /// they didn't handle the original creation process. Using ModifyCumlativeDelta they can
        /// preform their own changes (for example trimming and sped up media).
        /// </summary>
        void ModifyCompleted();

        /// <summary>
        /// Modification process was canceled.
        /// </summary>
        void ModifyCanceled();
    }

    /// <summary>
    /// Timeline has some media in it. When the user moves the left or right edge of some media we give
    /// plugins a chance to preform work to change the length of the media. We also give plugins a chance
    /// to modify the cursor shown over the left/right edge.
    ///
    /// The lifecycle is described above in ITimelineMediaBoundaryModifierFactoryModule but the short of it is:
    /// This interface describes the interface for getting a cursor modifier.
    /// </summary>
    public interface ITimelineMediaBoundaryCursorChangerFactoryModule : IFeatureModule
    {
        /// <summary>
        /// Create an handler that is passed the information about a media whose boundary
        /// mouse is overing over.
        /// </summary>
        /// <returns></returns>
        ITimelineMediaBoundaryCursorChanger CreateCursorChanger();
    }

    /// <summary>
    /// Returning defaultCursor leaves the cursor unchanged.
    /// </summary>
    public interface ITimelineMediaBoundaryCursorChanger
    {
        /// <summary>
        /// Chance for the plugin to change the cursor of the timeline.
        /// </summary>
        /// <param name="defaultCursor">The default cursor of Camtasia</param>
        /// <param name="mediaId">ID of media being cursor is overing over</param>
        /// <param name="dragPosition">left or right edge of media?</param>
        /// <returns></returns>
        Cursor Change(Cursor defaultCursor, ObjectId mediaId, DragPosition dragPosition, bool isShiftDown);
    }
}
