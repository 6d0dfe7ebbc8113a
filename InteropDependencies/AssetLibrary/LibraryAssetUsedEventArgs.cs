using System;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Raised by the engine when a library asset was used.
    /// </summary>
    public class LibraryAssetUsedEventArgs : EventArgs
    {
        public string AssetFolder { get; set; }

        public DateTime LastUsedDate { get; set; }
    }
}
