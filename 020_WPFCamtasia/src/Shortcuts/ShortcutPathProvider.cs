/*
 * Builds the paths of the keyboard shortcut file and its backup in the folder the injected gate
 * returns, asking the gate again on every property read.
 */
using InteropDependencies.ApplicationInfo;
using System;
using System.IO;

namespace WPFCamtasia.Shortcuts
{
    public class ShortcutPathProvider : IShortcutPathProvider
    {
        private readonly IProgramInfoGate _programInfoGate;

        public ShortcutPathProvider(IProgramInfoGate programInfoGate)
        {
            // Rejecting null here means the properties never dereference a null gate.
            _programInfoGate = programInfoGate ?? throw new ArgumentNullException(nameof(programInfoGate));
        }

        /* Property: FilePath
        Description:
            Returns the full path of the shortcut file including the file name.
        */
        public string FilePath => Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), "KeyboardShortcuts.json");

        /// <summary>
        /// Same folder as FilePath; only the file name differs.
        /// </summary>
        public string BackupFilePath => Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), "KeyboardShortcuts_backup.json");
    }
}
