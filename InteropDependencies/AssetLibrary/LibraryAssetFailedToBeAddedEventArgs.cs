using System;
using System.Collections.Generic;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Raised by the engine when files of an import could not be added to the library.
    /// </summary>
    public class LibraryAssetFailedToBeAddedEventArgs : EventArgs
    {
        public Guid ImportId { get; set; }

        public IEnumerable<string> FileNames { get; set; }
    }
}
