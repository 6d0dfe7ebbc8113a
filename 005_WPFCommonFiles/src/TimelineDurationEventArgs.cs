/*
 * Event data carrying a timeline duration as a whole number.
 */
using System;

namespace WPFCommonFiles
{
   public class TimelineDurationEventArgs : EventArgs
   {
      public long Duration { get; set; }
   }
}
