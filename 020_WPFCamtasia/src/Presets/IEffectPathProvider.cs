/*
 * Converts between an effect's file path and its subfolder path, and builds either path from a
 * root folder plus a significant folder name.
 */
namespace WPFCamtasia.Presets
{
    public interface IEffectPathProvider
    {
        string GetEffectSubfolderPath(string effectFilePath);
        string GetEffectFilePath(string effectSubfolderPath);
        string CreateEffectSubfolderPath(string effectRootFolderPath, string significantFolderName);
        string CreateEffectFilePath(string effectRootFolderPath, string significantFolderName);
    }
}
