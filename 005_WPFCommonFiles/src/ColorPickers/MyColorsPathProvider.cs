/*
 * Builds the saved-colors file path by joining the program's local app data path from the program
 * info gate with a Features folder and the folder and file names from ColorPickerDefines.
 */
namespace WPFCommonFiles.ColorPickers;

using InteropDependencies.ApplicationInfo;
using System;
using System.IO;

public class MyColorsPathProvider : IMyColorsPathProvider
{
    private readonly IProgramInfoGate _programInfoGate;

    public MyColorsPathProvider(IProgramInfoGate programInfoGate)
    {
        _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
    }

    public string FilePath => Path.Combine(
        _programInfoGate.GetCamtasiaLocalAppDataPath(),
        "Features",
        ColorPickerDefines.MyColorsDataFolder,
        ColorPickerDefines.MyColorsDataFile);
}
