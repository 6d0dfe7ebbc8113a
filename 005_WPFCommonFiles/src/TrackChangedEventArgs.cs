/*
 * Event data adding a track's index, name and height to its id.
 */
namespace WPFCommonFiles
{
   public class TrackChangedEventArgs : TrackEventArgs
   {
      public int TrackIndex { get; set; }
      public string TrackName { get; set; }
      public double TrackHeight { get; set; }
   }
}
