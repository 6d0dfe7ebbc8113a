using EditionConstantsCS;
using Microsoft.Win32;
using WPFSharedFiles.Registry;

namespace WPFCamtasia.Preferences
{
    /// <summary>
    /// Backs up and deletes the recorder's settings key under the current user, for the reset in
    /// the preferences; the export goes through WPFCommonFiles' reg.exe helper.
    /// </summary>
    public class RegistryOperator : IRegistryOperator
    {
        private const string CURRENT_USER = @"HKCU\";

        public bool BackUpRecorderRegistryEntry(string filePath)
        {
            return WPFCommonFiles.Helpers.RegistryOperator.Export(CURRENT_USER + RegistryKeyPathProvider.RecorderRegKeyPath, filePath) == 0;
        }

        public void DeleteRecorderRegistryEntry()
        {
            Registry.CurrentUser.DeleteSubKeyTree(RegistryKeyPathProvider.RecorderRegKeyPath, false);
        }
    }
}
