/*
 * Gives the background-removal model folder as the models/backgroundRemoval subpath under the
 * local app-data directory reported by the program-info gate.
 */
using System;
using System.IO;
using InteropDependencies.ApplicationInfo;

namespace WPFPropertiesPanel.BackgroundRemoval;

public class OnnxModelPathProvider : IOnnxModelPathProvider
{
    private readonly IProgramInfoGate _programInfoGate;

    public OnnxModelPathProvider(IProgramInfoGate programInfoGate)
    {
        _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
    }

    public string FilePath => Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), "models/backgroundRemoval");
}
