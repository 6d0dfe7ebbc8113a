/*
 * Event data for a loaded waveform: its id, a time span in seconds and the array of peak values.
 */
using System;
using InteropDependencies;

namespace WPFCommonFiles
{
   public class WaveFormLoadEventArgs : EventArgs
   {
      public double StartTimeInSeconds { get; set; }
      public double EndTimeInSeconds { get; set; }
      public double[] Peaks { get; set; }
      public ObjectId WaveformId { get; set; }
   }
}
