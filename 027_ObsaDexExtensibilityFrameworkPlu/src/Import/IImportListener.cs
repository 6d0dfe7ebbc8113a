using System.Collections.Generic;

namespace ObsaDex.ExtensibilityFramework.Plugins.Import
{
    /// <summary>
    /// Receives the files an import module brought in, with the specs describing each.
    /// </summary>
    public interface IImportListener
    {
        void ImportComplete(IEnumerable<string> filePaths, IEnumerable<string> fileName, bool successful, IEnumerable<string> specs);
    }
}
