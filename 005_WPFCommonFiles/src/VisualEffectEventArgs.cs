/*
 * Event data for visual effects: a clip speed with original and media durations in frames, a
 * chroma-key invert state and a device frame name.
 */
using System;
using WPFCommonFiles.DataTypes;

namespace WPFCommonFiles
{
   public class VisualEffectEventArgs : EventArgs
   {
      public double ClipSpeedValue { get; set; }
      public long ClipSpeedOriginalDurationFrames { get; set; }
      public long MediaDurationFrames { get; set; }
      public bool? ChromaKeyInvert { get; set; }
      public string LastDeviceFrameName { get; set; }
   }
}
