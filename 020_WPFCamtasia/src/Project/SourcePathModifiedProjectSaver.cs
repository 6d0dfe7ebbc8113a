using System;
using System.Collections.Generic;
using System.IO;
using WPFCommonFiles;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Interfaces;

namespace WPFCamtasia.Project
{
    /// <summary>
    /// Saves the current project as fileName with its source files placed in projectFileFolder: each
    /// source file goes through modifySourceFilePath (source, destination in the folder), and the
    /// engine writes the project with the paths that function returns. A project the engine finds
    /// corrupted while saving is handed to handleProjectCorrupted.
    /// </summary>
    public class SourcePathModifiedProjectSaver : ISourcePathModifiedProjectSaver
    {
        private readonly IEditorInterop _editorInterop;

        public SourcePathModifiedProjectSaver(IEditorInterop editorInterop)
        {
            _editorInterop = editorInterop ?? throw new ArgumentNullException(nameof(editorInterop));
        }

        public void Save(
            bool isSave,
            string fileName,
            string projectFileFolder,
            HandleProjectCorruptedOnSaveFunction handleProjectCorrupted,
            Func<string, string, string> modifySourceFilePath)
        {
            var fileToModifiedFileNames = new Dictionary<string, string>();
            foreach (var sourceFile in _editorInterop.GetProjectSourceFiles(isSave))
            {
                fileToModifiedFileNames[sourceFile] = modifySourceFilePath(sourceFile, Path.Combine(projectFileFolder, Path.GetFileName(sourceFile)));
            }

            if (_editorInterop.SaveProjectForZipping(fileName, isSave, fileToModifiedFileNames) == SaveProjectStatus.SaveProjectStatusProjectCorrupted)
            {
                handleProjectCorrupted();
            }
        }
    }
}
