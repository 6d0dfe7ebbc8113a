/*
 * Base event data identifying a track by ObjectId; the other track args derive from it.
 */
using System;
using InteropDependencies;

namespace WPFCommonFiles
{
   public class TrackEventArgs : EventArgs
   {
      public ObjectId TrackId { get; set; }
   }
}
