/*
 * Event data for a transition, adding to the inherited track and media ids its name, the media on
 * either side, style, type, reversed and bypassed states, start time and duration.
 */
using System;
using InteropDependencies;
using WPFCommonFiles.DataTypes;
using TransitionType = InteropDependencies.Transitions.TransitionType;

namespace WPFCommonFiles
{
   public class TransitionChangedArgs : TimelineMediaEventArgs
   {
      public string Name { get; set; }
      public ObjectId LeftMediaId { get; set; }
      public ObjectId RightMediaId { get; set; }
      public TransitionStyle Style { get; set; }
      public TransitionType Type { get; set; }
      public bool IsReversed { get; set; }
      public bool IsBypassed { get; set; }
      public long StartTime { get; set; }
      public long Duration { get; set; }
   }
}
