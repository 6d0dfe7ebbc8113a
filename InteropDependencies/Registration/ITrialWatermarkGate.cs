using System.Windows;
using System.Windows.Media.Imaging;

namespace InteropDependencies.Registration
{
    /// <summary>
    /// Gate through which the engine tells whether productions carry the trial watermark, and supplies it.
    /// </summary>
    public interface ITrialWatermarkGate
    {
        bool ShouldUseTrialWatermark();

        BitmapSource GetWatermarkBitmap();

        /// <summary>
        /// Returns the size the watermark image is shown at on a canvas of the given size.
        /// </summary>
        Size CalcWatermarkSize(Size watermarkSize, Size canvasSize);
    }
}
