using System;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Raised by the engine when an asset of a library was used.
    /// </summary>
    public class RemarkableLibraryAssetUsedEventArgs : EventArgs
    {
        public string AssetFolder { get; set; }

        public DateTime LastUsedDate { get; set; }
    }
}
