/*
 * Adds the track's new matte mode to the track args.
 */
using WPFCommonFiles.DataTypes;
using InteropDependencies;
namespace WPFCommonFiles
{
    public class TrackMatteModeChangedEventArgs : TrackEventArgs
    {
        public MatteModes MatteMode { get; set; }
    }
}
