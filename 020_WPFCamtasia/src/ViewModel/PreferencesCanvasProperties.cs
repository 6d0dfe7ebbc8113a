/*
 * Groups canvas preferences: a default dimension type plus integer width and height.
 */
using WPFCommonFiles.DataTypes;


namespace WPFCamtasia.ViewModel
{
    public class PreferencesCanvasProperties
    {
        public ProjectDimensionType CanvasDefaultDimension { get; set; }

        public int CanvasWidth { get; set; }

        public int CanvasHeight { get; set; }
    }
}
