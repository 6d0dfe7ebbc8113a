/*
 * Exposes the preset root folder and a check for whether user preset files exist.
 */
namespace WPFCamtasia.Presets
{
    public interface IPresetPathProvider
    {
        string RootFolder { get; }

        bool HasUserPresetFiles();
    }
}
