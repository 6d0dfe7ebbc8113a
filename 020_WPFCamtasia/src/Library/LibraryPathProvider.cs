/*
 * Supplies the folder paths the library features need. The export folder for library zip files is
 * remembered in the editor configuration. The library root folder and the team library folder come
 * from the program info gate.
 */
using InteropDependencies.ApplicationInfo;
using System;
using System.IO;
using SystemInterface.IO;
using WPFCommonFiles.DataTypes;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public class LibraryPathProvider: ILibraryPathProvider, WPFCommonFiles.Library.ILibraryPathProvider
    {
        private readonly IProgramInfoGate _programInfoGate;
        private readonly IEditorConfig _editorConfig;
        private readonly IDirectory _directory;

        public LibraryPathProvider(IProgramInfoGate programInfoGate, IEditorConfig editorConfig, IDirectory directory)
        {
            _programInfoGate = programInfoGate  ?? throw new ArgumentNullException(nameof(programInfoGate));
            _editorConfig = editorConfig ?? throw new ArgumentNullException(nameof(editorConfig));
            _directory = directory ?? throw new ArgumentNullException(nameof(directory));
        }

        /// <summary>
        /// On read, the getter falls back to the project folder when the remembered path does not
        /// exist on disk. On write, the setter stores the value as given, without checking that it
        /// exists.
        /// </summary>
        public string LibZipExportDirectory
        {
            get
            {
                return _directory.Exists(_editorConfig.GeneralConfig.MRULibzipExportPath) ?
                        _editorConfig.GeneralConfig.MRULibzipExportPath : _programInfoGate.GetProjectFolder();
            }
            set
            {
                _editorConfig.GeneralConfig.MRULibzipExportPath = value;
            }
        }

        public string FilePath => _programInfoGate.GetLibraryRootFolder();

        /// <summary>
        /// Team libraries live in a subfolder named by LibraryDefines.TeamLibrariesCategory under
        /// the local app data path the gate reports.
        /// </summary>
        public string TeamLibraryFileDirectory => Path.Combine(_programInfoGate.GetCamtasiaLocalAppDataPath(), WPFCommonFiles.Library.LibraryDefines.TeamLibrariesCategory);

    }
}
