/*
 * Interface over a file dialog for setting its file name, filter, title and start folder, and for
 * showing it with or without an owner window.
 */
using System.Windows;

using SystemInterface.IO;

namespace WPFSharedFiles.Dialogs
{
    public interface IFileDialogWrapper
    {
        string FileName { get; set; }
        string[] FileNames { get; }
        string Filter { get; set; }
        int FilterIndex { get; set; }
        string Title { get; set; }
        void CreateFileDialog();
        void ResetFileDialog();
        bool ShowDialog();
        bool ShowDialog(Window window);
        string InitialDirectory { get; }
        /// <summary>
        /// InitialDirectory has no setter; the start folder is set only here, through the path and
        /// directory wrappers.
        /// </summary>
        void SetInitialDirectory(IPath pathWrap, IDirectory directoryWrap, string directoryPath);
    }
}
