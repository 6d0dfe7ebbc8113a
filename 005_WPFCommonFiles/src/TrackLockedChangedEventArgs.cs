/*
 * Event data giving a track's id and its locked state.
 */
namespace WPFCommonFiles
{
   public class TrackLockedChangedEventArgs : TrackEventArgs
   {
      public bool IsLocked { get; set; }
   }
}
