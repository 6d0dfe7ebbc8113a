/*
 * Supplies the preset root, which is the Tools subfolder of a given directory, through
 * IPathProvider.
 */
using System;

using WPFCommonFiles.FileAccessor;

using static NeverTranslateNS.NeverTranslateClass;

namespace WPFCommonFiles.Presets
{
    public class PresetPathProvider : IPathProvider
    {
        public PresetPathProvider(string fileDirectory)
        {
            if (string.IsNullOrEmpty(fileDirectory))
            {
                throw new ArgumentException(NeverTranslate($"{nameof(fileDirectory)} should not be null or empty"));
            }

            // For example, C:\Data gives C:\Data\Tools; null or empty input throws before this
            // line.
            FilePath = System.IO.Path.Combine(fileDirectory, PresetDefines.RootFolderName);
        }

        public string FilePath { get; }
        /// <summary>
        /// Never assigned, so it stays null.
        /// </summary>
        public string BackupFilePath { get; }
    }
}
