/*
 * One selectable canvas-size option that pairs a project dimension type with its width and height.
 */
using WPFCommonControls.ViewModels;
using WPFCommonFiles.DataTypes;

namespace WPFCamtasia.ProjectSettings;

public class CanvasDimensionOption : HeaderSeparatorItemBase 
{
    public ProjectDimensionType enumVal { get; set; }
    public int Width { get; set; }
    public int Height { get; set; }
}
