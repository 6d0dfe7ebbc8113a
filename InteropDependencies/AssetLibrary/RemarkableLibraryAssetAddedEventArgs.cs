using System;
using System.Collections.Generic;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Raised by the engine when assets were added to a library.
    /// </summary>
    public class RemarkableLibraryAssetAddedEventArgs : EventArgs
    {
        public List<string> AssetFolderList { get; set; }
    }
}
