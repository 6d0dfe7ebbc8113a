/*
 * Immutable list entry for one LUT file on disk. Both the path and the display name must be
 * non-blank, and the entry is always enabled and never a separator or a header.
 */
using System;
using System.Diagnostics;
using System.IO;

namespace WPFCommonFiles.LUTs
{
    [DebuggerDisplay("{DisplayName}")]
    public class LUTFileSource : ILUTSource
    {
        public LUTFileSource(string filePath, string displayName)
        {
            if (string.IsNullOrWhiteSpace(filePath))
            {
                throw new ArgumentNullException(nameof(filePath));
            }

            if (string.IsNullOrWhiteSpace(displayName))
            {
                throw new ArgumentNullException(nameof(displayName));
            }

            FilePath = filePath;
            DisplayName = displayName;
        }

        public string DisplayName { get; }

        public string FilePath { get; }

        /// <summary>
        /// Derived from FilePath on each read, so a path ending in warm.cube gives warm.cube. The
        /// remover matches in-use LUTs on this value.
        /// </summary>
        public string FileName => Path.GetFileName(FilePath);

        public bool IsSeparator => false;

        public bool IsHeader => false;

        public bool IsEnabled => true;
    }
}
