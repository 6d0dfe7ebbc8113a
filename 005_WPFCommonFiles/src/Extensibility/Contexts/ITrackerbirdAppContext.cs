/*
 * App context contract for signaling a Trackerbird event of a given type.
 */
using ObsaDex.ExtensibilityFramework;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles.Extensibility.Contexts
{
    public interface ITrackerbirdAppContext : IAppContext
    {
        void SignalTrackerbirdEvent(TrackerbirdEventTypes eventType);
    }
}
