/*
 * Contract exposing the path of an ONNX model file as one string.
 */
namespace WPFPropertiesPanel.BackgroundRemoval;

public interface IOnnxModelPathProvider
{
    string FilePath { get; }
}
