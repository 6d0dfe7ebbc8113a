/*
 * Plain property bag for canvas settings: a default dimension choice plus integer width and
 * height, with no validation.
 */
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.ViewModel
{
    /// <summary>
    /// property container: canvas args
    /// </summary>
    public class CanvasArgs
    {
        public ProjectDimensionType CanvasDefaultDimension { get; set; }

        public int CanvasWidth { get; set; }

        public int CanvasHeight { get; set; }
    }
}
