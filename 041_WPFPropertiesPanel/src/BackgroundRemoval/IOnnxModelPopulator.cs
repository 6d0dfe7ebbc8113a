/*
 * Contract that builds a list of ONNX model view models.
 */
using System.Collections.Generic;

namespace WPFPropertiesPanel.BackgroundRemoval;

public interface IOnnxModelPopulator
{
    List<OnnxModelViewModel> PopulateOnnxModels();
}
