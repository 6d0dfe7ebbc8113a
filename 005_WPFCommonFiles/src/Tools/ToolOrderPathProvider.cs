/*
 * Builds the tool order file path as the gate's local app data folder, then Features, then
 * ToolOrder, then ToolOrder.json. The path is recomputed on each access.
 */
using InteropDependencies.ApplicationInfo;
using System;
using System.IO;

namespace WPFCommonFiles.Tools
{
  public class ToolOrderPathProvider : IToolOrderPathProvider
  {
    private readonly IProgramInfoGate _programInfoGate;

    public ToolOrderPathProvider(IProgramInfoGate programInfoGate)
    {
      _programInfoGate = programInfoGate ?? throw new ArgumentNullException("programInfoGate");
    }

    public string FilePath => Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), "Features", ToolOrderDefines.ToolOrderFolder, ToolOrderDefines.ToolOrderFile);
  }
}
