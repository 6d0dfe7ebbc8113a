/*
 * Event data for an added track, adding to the inherited track id its mixer id, index, name,
 * height, and hidden, locked, matte, magnetic and solo states.
 */
using InteropDependencies;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
   public class TrackAddedEventArgs : TrackEventArgs
   {
      public ObjectId MixerId { get; set; }
      public int TrackIndex { get; set; }
      public string TrackName { get; set; }
      public double TrackHeight { get; set; }
      public bool IsHidden { get; set; }
      public bool IsLocked { get; set; }
      public MatteModes MatteMode { get; set; }
      public bool IsMagnetic { get; set; }
      public bool IsSolo { get; set; }
   }
}
