/*
 * Generates a tool's default preset and reports whether all presets should be restored.
 */
namespace WPFCommonFiles.Presets
{
    public interface IPresetableToolDefaultGenerator
    {
        void GenerateDefault();
        bool ShouldRestoreAll();
    }
}
