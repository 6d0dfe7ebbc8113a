/*
 * Reports a track's solo state; IsSolo is get-only, so only the constructor sets it, together with
 * TrackId.
 */
using InteropDependencies;
namespace WPFCommonFiles
{
    public class TrackIsSoloChangedEventArgs : TrackEventArgs
    {
        public TrackIsSoloChangedEventArgs(ObjectId trackId, bool isSolo)
        {
            TrackId = trackId;
            IsSolo = isSolo;
        }

        public bool IsSolo { get; }
    }
}
