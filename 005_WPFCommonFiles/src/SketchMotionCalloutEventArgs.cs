/*
 * Event data for a sketch-motion callout: border color, thickness, horizontal and vertical flips
 * and draw time, each with a revertable flag.
 */
using System;
using System.Windows.Media;

namespace WPFCommonFiles
{
   public class SketchMotionCalloutEventArgs : EventArgs
   {
      public Color BorderColor { get; set; }
      public bool BorderColorIsIndeterminate { get; set; }
      public bool BorderRevertable { get; set; }
      public int SketchMotionThickness { get; set; }
      public bool SketchMotionThicknessRevertable { get; set; }
      /// <summary>
      /// Nullable, so it can also be null as well as true or false.
      /// </summary>
      public bool? FlipX { get; set; }
      public bool FlipXRevertable { get; set; }
      public bool? FlipY { get; set; }
      public bool FlipYRevertable { get; set; }
      public double DrawTime { get; set; }
      /// <summary>
      /// Sent alongside the draw time as the slider's upper bound.
      /// </summary>
      public double DrawTimeSliderMax { get; set; }
      public bool DrawTimeRevertable { get; set; }
   }
}
