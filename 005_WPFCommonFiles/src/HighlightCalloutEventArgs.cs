/*
 * Event data for highlight settings: alpha, color and invert state, each paired with a revertable
 * flag, and an indeterminate flag for the color.
 */
using System;
using System.Windows.Media;

namespace WPFCommonFiles
{
   public class HighlightCalloutEventArgs : EventArgs
   {
      public bool IsAlphaRevertable { get; set; }
      public double Alpha { get; set; }
      public Color HighlightColor { get; set; }
      public bool HighlightColorIsIndeterminate { get; set; }
      public bool IsColorRevertable { get; set; }
      /// <summary>
      /// Nullable, so it can also be null as well as true or false.
      /// </summary>
      public bool? InvertHighlight { get; set; }
      public bool IsInvertRevertable { get; set; }
   }
}
