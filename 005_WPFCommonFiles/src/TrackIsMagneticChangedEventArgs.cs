/*
 * Reports a track's magnetic state; the constructor sets the inherited TrackId and IsMagnetic, and
 * IsMagnetic can still be set afterwards.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class TrackIsMagneticChangedEventArgs : TrackEventArgs
    {
        public bool IsMagnetic { get; set; }
        public TrackIsMagneticChangedEventArgs(ObjectId trackId, bool isMagnetic)
        {
            TrackId = trackId;
            IsMagnetic = isMagnetic;
        }
    }
}
