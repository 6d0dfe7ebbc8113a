/*
 * Event data for a callout's appearance: shape, fill, border, corner radius and text options. Many
 * values have a revertable flag beside them, and the fill and border colors each carry an
 * indeterminate flag. Together they describe the current state of a selection in one object.
 */
using System;
using System.Windows.Media;

namespace WPFCommonFiles
{
   public class RemixCalloutEventArgs : EventArgs
   {
      public string Shape { get; set; }
      public bool ShapeRevertable { get; set; }
      public Color FillColor { get; set; }
      public bool FillColorIsIndeterminate { get; set; }
      public bool FillRevertable { get; set; }
      public double FillOpacity { get; set; }
      public bool FillOpacityRevertable { get; set; }
      public Color BorderColor { get; set; }
      public bool BorderColorIsIndeterminate { get; set; }
      public double BorderOpacity { get; set; }
      public bool BorderOpacityRevertable { get; set; }
      public double BorderThickness { get; set; }
      public bool BorderThicknessRevertable { get; set; }
      public string FillStyle { get; set; }
      public string BorderStyle { get; set; }
      public bool BorderRevertable { get; set; }
      public bool HasAutoRotateText { get; set; }
      /// <summary>
      /// The text options are nullable booleans, so each may be true, false or null.
      /// </summary>
      public bool? AutoRotateText { get; set; }
      public bool IsAutoRotateRevertable { get; set; }
      public bool? AutoResizeText { get; set; }
      public bool AutoResizeTextRevertable { get; set; }
      /// <summary>
      /// Corner radius has no revertable flag beside it.
      /// </summary>
      public double CornerRadius { get; set; }
      public bool? EnableFontLigatures { get; set; }
      public bool EnableFontLigaturesRevertable { get; set; }
   }
}
