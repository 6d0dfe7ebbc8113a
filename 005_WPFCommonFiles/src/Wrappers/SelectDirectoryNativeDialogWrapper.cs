/*
 * Shows a folder picker through the editor interop and returns the chosen path with a trailing
 * directory separator, or an empty string. The owner window comes either from the caller or from
 * the application's active window. Both public overloads converge on BrowseForFolder, which
 * normalizes the result.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Interop;
using InteropDependencies;
using IEditorInterop = WPFCommonFiles.Interfaces.IEditorInterop;

namespace WPFCommonFiles.Wrappers
{
    public class SelectDirectoryNativeDialogWrapper : ISelectDirectoryNativeDialogWrapper
    {
        private readonly IEditorInterop _editorInterop;

        public SelectDirectoryNativeDialogWrapper(IEditorInterop editorInterop)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
        }

        /// <summary>
        /// Parents the dialog to the active window; if none is active, the
        /// handle is zero, leaving the dialog unowned.
        /// </summary>
        public string OpenBrowseForFolder(string initialFolder)
        {
            var windowFirstOrDefault = Application.Current.Windows.OfType<Window>().FirstOrDefault(w => w.IsActive);
            var windowHandle = windowFirstOrDefault != null ? new WindowInteropHelper(windowFirstOrDefault).Handle : IntPtr.Zero;
            return BrowseForFolder(initialFolder, windowHandle);
        }

        /// <summary>
        /// The handle is zero if the window has not yet been shown, which leaves the dialog
        /// unowned, as in the other overload.
        /// </summary>
        public string OpenBrowseForFolder(string initialFolder, Window window)
        {
            var windowHandle = new WindowInteropHelper(window).Handle;
            return BrowseForFolder(initialFolder, windowHandle);
        }

        private string BrowseForFolder(string initialFolder, IntPtr handle)
        {
            // The interop call receives the owner handle first and then the starting folder.
            string folder = _editorInterop.OpenBrowseForFolder(handle, initialFolder);

            // A null, empty or whitespace result is collapsed to string.Empty, so callers only
            // need to test for empty and never for null.
            if (String.IsNullOrWhiteSpace(folder))
            {
                return string.Empty;
            }

            // make sure the directory ends with the directory separator
            string dirSeparatorChar = System.IO.Path.DirectorySeparatorChar.ToString();
            // The check is idempotent, so a path already ending in the separator is left alone,
            // while on Windows "C:\Temp" becomes "C:\Temp\" and callers can append file names
            // directly.
            if (!folder.EndsWith(dirSeparatorChar))
            {
                folder = folder + dirSeparatorChar;
            }

            return folder;
        }
    }
}
