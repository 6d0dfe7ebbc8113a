/*
 * Event data for text formatting: bold, italic, underline and strikethrough, font color, size and
 * family, spacing, alignment, and a single revertable flag for all of it.
 */
using System;
using System.Windows.Media;
using InteropDependencies.Text;

namespace WPFCommonFiles
{
   public class TextUpdateEventArgs : EventArgs
   {
      public bool IsBold { get; set; }
      public bool IsUnderline { get; set; }
      public bool IsStrikethrough { get; set; }
      public bool IsItalic { get; set; }
      /// <summary>
      /// One indeterminate flag sits beside the four style booleans, separate from the one for font
      /// color.
      /// </summary>
      public bool TextStyleIsIndeterminate { get; set; }
      public Color FontColor { get; set; }
      public bool FontColorIsIndeterminate { get; set; }
      public int FontSize { get; set; }
      public double HorizontalSpace { get; set; }
      public double VerticalSpace { get; set; }
      /// <summary>
      /// These two flags travel apart from the spacing values themselves.
      /// </summary>
      public bool ShowHorizontalSpace { get; set; }
      public bool ShowVerticalSpace { get; set; }
      public string FontFamily { get; set; }
      public FontHorizontalAlignment HAlign { get; set; }
      public FontVerticalAlignment VAlign { get; set; }
      public bool IsRevertable { get; set; }
   }
}
