/*
 * Relative folder path for background removal ONNX models.
 */
namespace WPFPropertiesPanel.BackgroundRemoval;

public static class OnnxModelDefines
{
    public const string OnnxModelFolder = "models/backgroundRemoval";
}
