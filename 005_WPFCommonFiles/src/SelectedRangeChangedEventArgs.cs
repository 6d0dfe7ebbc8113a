/*
 * Event data giving a selected range as start and end frame numbers.
 */
using System;

namespace WPFCommonFiles
{
   public class SelectedRangeChangedEventArgs : EventArgs
   {
      public long StartFrame { get; set; }
      public long EndFrame { get; set; }
   }
}
