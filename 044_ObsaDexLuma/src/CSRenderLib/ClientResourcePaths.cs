namespace ObsaDex.Luma.CSRenderLib;

/// <summary>
/// The resource folders and model files that a preview service loads, as the host supplies them.
/// A null entry is passed to the renderer as a null pointer.
/// </summary>
public class ClientResourcePaths
{
    public string MediaImagesFolder { get; set; }

    public string KeystrokeInformationDirectory { get; set; }

    public string KeystrokeImagesDirectory { get; set; }

    public string MacKeystrokeImagesDirectory { get; set; }

    public string CursorSoundFXFolder { get; set; }

    public IList<string> DeviceFrameFolders { get; set; } = new List<string>();

    public IList<string> ColorLUTFolders { get; set; } = new List<string>();

    public string CursorImagesFolder { get; set; }

    public string CursorImagePacksFolder { get; set; }

    public string BackgroundRemovalModelJSONPath { get; set; }

    public string BackgroundRemovalModelWeightsPath { get; set; }

    public string TranscriptionLanguageModel { get; set; }

    public string DeepFilterNet3ModelPath { get; set; }
}
