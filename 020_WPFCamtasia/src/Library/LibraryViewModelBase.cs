/*
 * An abstract base for library view models that builds on the bin base class over asset view
 * models. It passes the editor, drag-state and tool-manager services straight to that base and
 * reads the Remarkable-library switch from the tool manager. Loading, creating assets from files,
 * importing libzips and the four import commands are left for each concrete library to supply.
 */
using System.Collections.Generic;
using Camtasia.Library;
using Newtonsoft.Json;
using NeverTranslateNS;
using WPFCamtasia.Library;
using WPFCamtasia.ViewModel;
using WPFCommonFiles.Interfaces;
using System.Windows.Input;
using Camtasia.AssetAccess;
using WPFCommonFiles;
using WPFCommonFiles.Library;

namespace WPFCamtasia.Library
{
    public abstract class LibraryViewModelBase : BinViewModelBase<AssetViewModel>, ILibraryViewModel, ILibraryCommandProvider
    {
        /// <summary>
        /// The constructor adds no state of its own; the three services are handed to the base
        /// class, which is where the _toolManager field used below comes from.
        /// </summary>
        public LibraryViewModelBase(IEditorInterop editorInterop, IDragState dragState,  IToolManager toolManager): 
            base(editorInterop, dragState, toolManager)
        {
        }

        public bool IsRemarkableLibraryEnabled => _toolManager.IsRemarkableLibraryEnabled;

        public abstract void LoadLibrary();
        public abstract void CreateAssetFromFiles(List<string> mediaFilenames);
        public abstract ICommand AddTimelineSelectionToLibraryCommand { get; }
        public abstract ICommand ImportMediaToFolderCommand { get; }
        public abstract ICommand ImportMediaToCurrentLibraryCommand { get; }
        public abstract ICommand ImportMediaWithLibrarySelectionCommand { get; }
        public abstract void ImportLibzips(IEnumerable<string> libzipFiles);
    }
}
