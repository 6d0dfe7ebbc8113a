/*
 * Event data saying whether visual media lies under the playhead.
 */
using System;

namespace WPFCommonFiles
{
   public class ZoomTabUpdateEventArgs : EventArgs
   {
      public bool HasVisualMediaUnderPlayhead { get; set; }
   }
}
