/*
 * Event data with no members; raising the event is itself the whole message.
 */
using System;

namespace WPFCommonFiles
{
   public class TimelineResetEventArgs : EventArgs
   {
   }
}
