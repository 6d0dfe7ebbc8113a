using System;
using InteropDependencies.PathEdit;

namespace WPFCommonFiles.Interfaces
{
    /// <summary>
    /// The selection's cursor-path state, read on each UpdateUI. SmoothCursorAcrossEdits is null
    /// when the selected clips differ.
    /// </summary>
    public class CursorPathArgs : EventArgs
    {
        public PathLineType PathLineType { get; set; }
        public PathInterpolaterType PathInterpolaterType { get; set; }
        public bool IsAnyCursorPathPointSelected { get; set; }
        public bool? SmoothCursorAcrossEdits { get; set; }
    }
}
