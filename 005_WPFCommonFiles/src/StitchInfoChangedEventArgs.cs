/*
 * Event data naming a media object and a trim offset for it.
 */
using System;
using InteropDependencies;

namespace WPFCommonFiles
{
   public class StitchInfoChangedEventArgs : EventArgs
   {
      public ObjectId MediaId { get; set; }
      public long TrimOffset { get; set; }
   }
}
