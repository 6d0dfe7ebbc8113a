/*
 * Event data naming a track and a media item by ObjectId; transition args derive from it.
 */
using System;
using InteropDependencies;

namespace WPFCommonFiles
{
   public class TimelineMediaEventArgs : EventArgs
   {
      public ObjectId TrackId { get; set; }
      public ObjectId MediaId { get; set; }
   }
}
