/*
 * Event data for a legacy callout with the same fields as LegacyArrowEventArgs; only the
 * revertable flags for fill, border and thickness drop the Is prefix.
 */
using System;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
namespace WPFCommonFiles
{
    public class LegacyCalloutEventArgs : EventArgs
    {
        public string Shape { get; set; }
        public bool IsShapeRevertable { get; set; }
        public Color FillColor { get; set; }
        public bool FillColorIsIndeterminate { get; set; }
        public bool FillRevertable { get; set; }
        public Color BorderColor { get; set; }
        public bool BorderColorIsIndeterminate { get; set; }
        public bool BorderRevertable { get; set; }
        public int BorderThickness { get; set; }
        public bool BorderThicknessRevertable { get; set; }
        /// <summary>
        /// The flips are nullable bools, so null is available beside true and false, while the
        /// colors rely on separate IsIndeterminate flags.
        /// </summary>
        public bool? FlipX { get; set; }
        public bool FlipXRevertable { get; set; }
        public bool? FlipY { get; set; }
        public bool FlipYRevertable { get; set; }
        public LegacyCalloutStyle FillStyle { get; set; }
    }
}
