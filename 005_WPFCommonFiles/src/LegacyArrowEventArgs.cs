/*
 * Event data describing a legacy arrow's shape, fill, border, flips and fill style, with a flag
 * for each telling whether that setting can be reverted.
 */
using System;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
namespace WPFCommonFiles
{
    public class LegacyArrowEventArgs : EventArgs
    {
        public string Shape { get; set; }
        public bool IsShapeRevertable { get; set; }
        public Color FillColor { get; set; }
        /// <summary>
        /// Color is a struct with no empty state, so the indeterminate case travels in this
        /// separate flag rather than in FillColor.
        /// </summary>
        public bool FillColorIsIndeterminate { get; set; }
        public bool IsFillRevertable { get; set; }
        public Color BorderColor { get; set; }
        public bool BorderColorIsIndeterminate { get; set; }
        public bool IsBorderRevertable { get; set; }
        public int BorderThickness { get; set; }
        public bool IsBorderThicknessRevertable { get; set; }
        public bool? FlipX { get; set; }
        public bool FlipXRevertable { get; set; }
        public bool? FlipY { get; set; }
        public bool FlipYRevertable { get; set; }
        public LegacyCalloutStyle FillStyle { get; set; }
    }
}
