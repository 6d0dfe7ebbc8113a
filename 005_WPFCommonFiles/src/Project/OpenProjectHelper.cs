/*
 * Helps pick and recognise project files and folders. OpenProjectPrompt shows a single-select file
 * dialog that starts at the most recently used project folder, accepts only a file that passes
 * HasValidProjectExtension, and then stores that file's folder as the next starting point. Each
 * extension predicate compares a name's lowercased extension with one fixed extension. The folder
 * helpers treat a project as a directory whose own name carries the project extension and whose
 * project file sits inside it under that same name; existence checks go through the injected
 * IDirectory and IFile abstractions.
 */
using System;
using System.IO;
using InteropDependencies;
using Microsoft.Win32;
using SystemInterface.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Dialogs;
using WPFElementsRes.Properties;
using WPFSharedFiles.Dialogs;

namespace WPFCommonFiles.Project
{
    public class OpenProjectHelper : IOpenProjectHelper
    {
        private readonly IEditorConfig _editorConfig;
        private readonly IDirectory _directory;
        private readonly IFile _file;

        public OpenProjectHelper(IEditorConfig editorConfig, IDirectory directory, IFile file)
        {
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
            _file = file ?? throw new ArgumentNullException(nameof(file));
        }

        public string OpenProjectPrompt()
        {
            var openProjectDialog = new OpenFileDialog
            {
                InitialDirectory = (Directory.Exists(_editorConfig.GeneralConfig.MRUOpenProjectPath))
                    ? _editorConfig.GeneralConfig.MRUOpenProjectPath
                    : string.Empty,
                Multiselect = false,
                Filter = string.Format(Resources.IDS_Open_Project_Filter, "*.tscproj", "Camtasia"),
                FilterIndex = 0
            };

            // ShowDialog returns a nullable bool, so comparing with true treats both false
            // (cancel) and null as no selection.
            if (openProjectDialog.ShowDialog() == true)
            {
                if (HasValidProjectExtension(openProjectDialog.FileName))
                {
                    // The remembered folder is updated only after a valid pick, so a rejected file
                    // does not move the dialog's starting point.
                    _editorConfig.GeneralConfig.MRUOpenProjectPath = Path.GetDirectoryName(openProjectDialog.FileName);
                    return openProjectDialog.FileName;
                }

                // A file with the wrong extension shows an error message box and then falls
                // through to return null, the same result as cancelling.
                ReusableDialog.ShowModal(new MessageBoxContent(Resources.IDS_OpenProject_Invalid_Extension_Title, Resources.IDS_OpenProject_Invalid_Extension_Text, MessageBoxContentImage.Error), false);
            }

            return null;
        }

        public bool HasValidZippedProjectExtension(string fileName)
        {
            // Null, empty and whitespace names are rejected before Path.GetExtension runs.
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            // Lowercasing makes the match case-insensitive: "Archive.ZIP" yields ".zip" and
            // passes, while "archive.zip.bak" yields ".bak" and fails, because only the last
            // extension counts.
            string extension = Path.GetExtension(fileName).ToLower();
            return extension != null && extension.CompareTo(".zip") == 0;
        }

        public bool HasValidCamtasiaOnlineProjectExtension(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            string extension = Path.GetExtension(fileName).ToLower();
            return extension != null && extension.CompareTo(".tscprojzip") == 0;
        }

        public bool HasValidProjectExtension(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            string extension = Path.GetExtension(fileName).ToLower();
            // "Demo.tscproj" passes but "Demo.tscprojzip" does not, since the whole extension must
            // be equal.
            return extension != null && extension.CompareTo(".tscproj") == 0;
        }

        public bool HasValidProjectTemplateExtension(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            string extension = Path.GetExtension(fileName).ToLower();
            return extension != null && extension.CompareTo(".camtemplate") == 0;
        }

        public bool HasValidTemplateFileExtension(string fileName)
        {
            if (string.IsNullOrWhiteSpace(fileName))
            {
                return false;
            }

            string extension = Path.GetExtension(fileName).ToLower();
            return extension != null && extension.CompareTo(".tsctemplate") == 0;
        }

        private string TrimTrailingDirectorySeparators(string folderPath)
        {
            // Both separator kinds are trimmed, so "C:\p\My.tscproj\" and "C:/p/My.tscproj/" both
            // end with the folder name as their last segment.
            char[] charsToTrim = { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar };
            return folderPath.TrimEnd(charsToTrim);
        }

        public bool IsProjectFolder(string fileOrFolderPath)
        {
            string folderPath = TrimTrailingDirectorySeparators(fileOrFolderPath);
            // Existence is checked on the path as given, but the extension is taken from the
            // trimmed path; with a trailing separator left on, Path.GetExtension would return an
            // empty string.
            return (_directory.Exists(fileOrFolderPath) && HasValidProjectExtension(folderPath));
        }

        /// <summary>
        /// Example: "C:\p\My.tscproj\" trims to "C:\p\My.tscproj", whose folder name "My.tscproj"
        /// is reused as the file name, giving "C:\p\My.tscproj\My.tscproj"; if that file is absent
        /// the result is an empty string, not null.
        /// </summary>
        public string ResolveProjectFileFromProjectFolder(string projectFolderPath)
        {
            string folderPath = TrimTrailingDirectorySeparators(projectFolderPath);
            string projectName = Path.GetFileName(folderPath);
            string fullPathFileName = Path.Combine(folderPath, $"{projectName}");

            if (!_file.Exists(fullPathFileName))
            {
                return string.Empty;
            }

            return fullPathFileName;
        }
    }
}
