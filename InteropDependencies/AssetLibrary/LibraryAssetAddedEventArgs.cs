using System;
using System.Collections.Generic;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Raised by the engine when assets were added to the library.
    /// </summary>
    public class LibraryAssetAddedEventArgs : EventArgs
    {
        public List<string> AssetFolderList { get; set; }

        public IEnumerable<string> FileNames { get; set; }

        public Guid ImportId { get; set; }

        public bool IsSilentImport { get; set; }
    }
}
