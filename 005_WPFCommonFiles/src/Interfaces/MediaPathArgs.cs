using System;
using InteropDependencies.PathEdit;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// The selection's motion-path state, read on each UpdateUI. AutoOrient is null when the
    /// selected clips differ.
    /// </summary>
    public class MediaPathArgs : EventArgs
    {
        public bool AllowMediaPathEditing { get; set; }
        public PathLineType PathLineType { get; set; }
        public PathInterpolaterType PathInterpolaterType { get; set; }
        public bool IsAnyMediaPathPointSelected { get; set; }
        public bool? AutoOrient { get; set; }
    }
}
