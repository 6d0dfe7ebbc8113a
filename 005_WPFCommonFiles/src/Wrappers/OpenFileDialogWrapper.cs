using SystemInterface.IO;

namespace WPFCommonFiles.Wrappers
{
    /// <summary>
    /// Wraps a file dialog behind an interface. Call CreateFileDialog or ResetFileDialog before
    /// ShowDialog so a dialog exists.
    /// </summary>
    public interface IFileDialogWrapper
    {
        string FileName
        {
            get;
            set;
        }

        /// <summary>
        /// Holds every selected path, which matters when Multiselect is on; FileName gives a single
        /// path.
        /// </summary>
        string[] FileNames
        {
            get;
        }

        string Filter
        {
            get;
            set;
        }

        /// <summary>
        /// Gets or sets the index of the filter currently selected in the file dialog box.
        /// </summary>
        int FilterIndex
        {
            get;
            set;
        }

        string Title
        {
            get;
            set;
        }

        /// <summary>
        /// Builds the dialog that the properties here act on.
        /// </summary>
        void CreateFileDialog();

        /// <summary>
        /// Resets the internal FileDialog to a newly constructed object.
        /// </summary>
        void ResetFileDialog();

        /// <summary>
        /// Shows the dialog.
        /// </summary>
        bool ShowDialog();

        /// <summary>
        /// Information on the initial directory set by call to SetInitialDirectory()
        /// </summary>
        string InitialDirectory { get; }

        /// <summary>
        /// Use this function to set the initial directory of the  FileDialog if needed
        /// and to verify that the directory is valid. The FileDialog can only open with a valid directory.
        /// </summary>
        /// <param name="pathWrap"></param>
        /// <param name="directoryWrap"></param>
        /// <param name="directoryPath"></param>
        void SetInitialDirectory(IPath pathWrap, IDirectory directoryWrap, string directoryPath);
    }

    public interface IOpenFileDialogWrapper : IFileDialogWrapper
    {
        /// <summary>
        /// When true, the user can pick several files and FileNames returns them all.
        /// </summary>
        bool Multiselect
        {
            get;
            set;
        }
    }
}
