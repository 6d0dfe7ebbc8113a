/*
 * Event data giving an intensity value and whether it is revertable.
 */
using System;

namespace WPFCommonFiles
{
   public class SpotlightOrPixelateEventArgs : EventArgs
   {
      public double Intensity { get; set; }
      public bool IsIntensityRevertable { get; set; }
   }
}
