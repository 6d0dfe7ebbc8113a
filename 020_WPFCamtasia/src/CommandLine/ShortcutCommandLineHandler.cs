/*
 * Recognises shortcut files by the .camshortcuts extension and passes them to the shortcut
 * broker's asynchronous import.
 */
using Camtasia.IoC;
using System;
using System.IO;
using WPFCamtasia.Shortcuts;
using WPFCommonFiles.CommandLine;

namespace WPFCamtasia.CommandLine
{
    [Component]
    public class ShortcutCommandLineHandler : ICommandLineHandler
    {
        private readonly IShortcutBroker _shortcutBroker;

        public ShortcutCommandLineHandler(IShortcutBroker shortcutBroker)
        {
            _shortcutBroker = shortcutBroker ?? throw new ArgumentNullException(nameof(shortcutBroker));
        }

        #region ICommandLineHandler

        public bool ShouldBringWindowToFront => true;

        public bool CanHandleCommandLine(CommandLineArgs args)
        {
            // Exact, case-sensitive comparison: a file ending in .CAMSHORTCUTS is not matched.
            return Path.GetExtension(args.FileName) == ".camshortcuts";
        }

        public void HandleCommandLine(CommandLineArgs args)
        {
            // Nothing waits on the import here, so HandleCommandLine returns as soon as the call
            // does.
            _shortcutBroker.ImportShortcutsFromFileAsync(args.FileName);
        }

        #endregion
    }
}
