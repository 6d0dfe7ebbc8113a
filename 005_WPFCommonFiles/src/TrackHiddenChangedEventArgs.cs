/*
 * Event data giving a track's id and its hidden state.
 */
namespace WPFCommonFiles
{
   public class TrackHiddenChangedEventArgs : TrackEventArgs
   {
      public bool IsHidden { get; set; }
   }
}
