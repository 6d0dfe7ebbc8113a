using System;
using System.Collections.Generic;
using System.Windows.Media;

namespace InteropDependencies.Annotations
{
    /// <summary>
    /// The line properties of the selected arrows and lines, sent to the properties panel.
    /// </summary>
    public class RemixLineEventArgs : EventArgs
    {
        /// <summary>
        /// Get-only and starts empty, so fill it with Add; it is never null.
        /// </summary>
        public List<CalloutStyle> Style { get; } = new List<CalloutStyle>();

        /// <summary>
        /// BorderColorIsIndeterminate stands in for null because Color is a struct.
        /// </summary>
        public Color BorderColor { get; set; }

        public bool BorderColorIsIndeterminate { get; set; }

        public bool BorderColorIsRevertable { get; set; }

        public double BorderOpacity { get; set; }

        public bool BorderOpacityIsRevertable { get; set; }

        public double BorderThickness { get; set; }

        public bool BorderThicknessIsRevertable { get; set; }

        public string BorderStyle { get; set; }

        public string AnchorStyle { get; set; }

        public string TailStyle { get; set; }

        public bool LineStyleIsRevertable { get; set; }

        public bool? IsBezierCurve { get; set; }
    }
}
