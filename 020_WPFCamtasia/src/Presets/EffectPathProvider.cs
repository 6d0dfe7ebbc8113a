/*
 * Maps between an effect's folder and its effect.json file. On Windows, root "Defaults" and name
 * "Blur" give "Defaults\Blur" and "Defaults\Blur\effect.json", and GetEffectSubfolderPath turns
 * that file path back into "Defaults\Blur".
 */
using System.IO;

namespace WPFCamtasia.Presets
{
    public class EffectPathProvider : IEffectPathProvider
    {
        private const string EffectFileName = "effect.json";

        public string GetEffectSubfolderPath(string effectFilePath)
        {
            return Path.GetDirectoryName(effectFilePath);
        }

        public string GetEffectFilePath(string effectSubfolderPath)
        {
            return Path.Combine(effectSubfolderPath, EffectFileName);
        }

        public string CreateEffectSubfolderPath(string effectRootFolderPath, string significantFolderName)
        {
            return Path.Combine(effectRootFolderPath, significantFolderName);
        }

        public string CreateEffectFilePath(string effectRootFolderPath, string significantFolderName)
        {
            return Path.Combine(CreateEffectSubfolderPath(effectRootFolderPath, significantFolderName), EffectFileName);
        }
    }
}
