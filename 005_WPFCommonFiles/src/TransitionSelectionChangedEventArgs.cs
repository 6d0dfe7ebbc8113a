/*
 * Event data adding a selected flag to an inherited track and media id.
 */
using InteropDependencies.PropertiesPanel;

namespace WPFCommonFiles
{
   public class TransitionSelectionChangedEventArgs : TimelineMediaEventArgs
   {
      public bool IsSelected { get; set; }
   }
}
