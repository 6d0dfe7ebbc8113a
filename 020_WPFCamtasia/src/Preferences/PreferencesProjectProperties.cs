/*
 * Plain data holder for new-project defaults, grouped as canvas size, frame rate handling and
 * cursor appearance values. It has no logic or validation of its own.
 */
using WPFCommonFiles.DataTypes;
using InteropDependencies.Project;

namespace WPFCamtasia.Preferences
{
    public class PreferencesProjectProperties
    {
        public ProjectDimensionType CanvasDefaultDimension { get; set; }
        public int CanvasWidth { get; set; }
        public int CanvasHeight { get; set; }
        public double DefaultFrameRate { get; set; }
        public int DefaultCursorScalePercentage { get; set;}
        public int DefaultStepCaptureCursorScalePercentage { get; set; }
        public FrameRateConversionPreference FrameRatePreference { get; set; }
        public int CursorElevation { get; set; }

    }
}
