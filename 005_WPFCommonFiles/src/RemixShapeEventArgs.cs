/*
 * Event data for a shape's appearance: shape name, fill color, opacity and style, border color,
 * style, opacity and thickness, and corner radius. Several values are paired with a revertable
 * flag, and both colors carry an indeterminate flag.
 */
using System;
using System.Windows.Media;

namespace WPFCommonFiles
{
   public class RemixShapeEventArgs : EventArgs
   {
      public string Shape { get; set; }
      public bool IsShapeRevertable { get; set; }
      public Color FillColor { get; set; }
      public bool FillColorIsIndeterminate { get; set; }
      public bool FillRevertable { get; set; }
      public double FillOpacity { get; set; }
      public bool IsFillOpacityRevertable { get; set; }
      public Color BorderColor { get; set; }
      public bool BorderColorIsIndeterminate { get; set; }
      public string FillStyle { get; set; }
      public string BorderStyle { get; set; }
      public bool IsBorderRevertable { get; set; }
      public double BorderOpacity { get; set; }
      public bool IsBorderOpacityRevertable { get; set; }
      public double BorderThickness { get; set; }
      public bool IsBorderThicknessRevertable { get; set; }
      /// <summary>
      /// Corner radius has no revertable flag beside it.
      /// </summary>
      public double CornerRadius { get; set; }
   }
}
