/*
 * App context that extends a media's frame at the dragged edge, with checks for the current media
 * or a given media id, in ripple mode or not.
 */
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;
using DragPosition = InteropDependencies.Timeline.DragPosition;

namespace WPFTimeline.Extensibility.Contexts
{
    public interface IFrameExtenderAppContext : IAppContext
    {
        void EdgeExtendFrame(DragPosition dragPosition, bool isRippleMode);
        bool CanEdgeExtendFrame(DragPosition dragPosition, bool isRippleMode);
        bool CanEdgeExtendFrame(ObjectId mediaId, DragPosition dragPosition, bool isRippleMode);
    }
}
