// Stand-in for the native engine's editing dimensions gate (the canvas size and background of the
// project): it draws no canvas; it keeps the dimensions and the background color it is told (a new
// project's 1920x1080 on black), and as it holds no media, it gives no media bounds. It carries WPF
// types, so the engine makes it on first use.
using System;
using System.Windows;
using WPFCommonFiles;
using WPFCommonFiles.Interfaces;

namespace Editor
{
    public class EditingDimensionsGate : IEditingDimensionsDlg
    {
        private const double MaximumCappedHeight = 1080;

        public event EventHandler<EditingDimensionsDlgArgs> ShowEditingDimensionsDlg;

        public int MinimumCanvasDimension => 16;

        public int MaximumCanvasDimension => 4096;

        public Size Dimensions { get; private set; } = new Size(1920, 1080);

        public (int R, int G, int B) BackgroundColor { get; private set; }

        public void OnChangeDimensions(int width, int height) => Dimensions = new Size(width, height);

        public Size GetCurrentDimensions() => Dimensions;

        /// <summary>
        /// The dimensions scaled down, keeping their aspect, to at most 1080 high.
        /// </summary>
        public Size GetEditingDimensionsCapped1080P()
        {
            var scale = Math.Min(1.0, MaximumCappedHeight / Dimensions.Height);
            return new Size(Dimensions.Width * scale, Dimensions.Height * scale);
        }

        public bool GetCanvasMediaBounds(ref int width, ref int height) => false;

        public void OnChangeColor(int r, int g, int b) => BackgroundColor = (r, g, b);

        public bool GetBackgroundColor(ref int r, ref int g, ref int b)
        {
            (r, g, b) = BackgroundColor;
            return true;
        }
    }
}
