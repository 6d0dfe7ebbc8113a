/*
 * Event data for a legacy line: border color with its indeterminate and revertable flags,
 * thickness with its own revertable flag, the two end styles and a single style revertable flag.
 */
using System;
using System.Windows.Media;
using WPFCommonFiles.DataTypes;
namespace WPFCommonFiles
{
    public class LegacyLineEventArgs : EventArgs
    {
        public Color BorderColor { get; set; }
        public bool IsBorderColorRevertable { get; set; }
        public bool BorderColorIsIndeterminate { get; set; }
        public int BorderThickness { get; set; }
        public bool IsBorderThicknessRevertable { get; set; }
        public LegacyLineEnds LeftEnd { get; set; }
        public LegacyLineEnds RightEnd { get; set; }
        public bool IsStyleRevertable { get; set; }
    }
}
