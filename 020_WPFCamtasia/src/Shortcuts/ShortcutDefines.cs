/*
 * Constants for shortcut file names, the export extension and the shortcut format version.
 */
using System;

namespace WPFCamtasia.Shortcuts
{
    public static class ShortcutDefines
    {
        public const string UserShortcutsFile = "KeyboardShortcuts.json";
        public const string UserShortcutsFileBackup = "KeyboardShortcuts_backup.json";
        public const string ShortcutsFileExtension = ".camshortcuts";
        /// <summary>
        /// With ShortcutsFileExtension as {1} and {2}, this reads "Label ( *.camshortcuts ) |
        /// *.camshortcuts".
        /// </summary>
        public const string ShortcutsFileFilter = "{0} ( *{1} ) | *{2}";

        public static Version ShortcutsVersion { get;  } = new Version(1, 1, 0);
    }
}
