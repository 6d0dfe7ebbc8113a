using System;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Raised by the engine to ask for the path of the asset with the given id; the handler sets
    /// <see cref="Result"/>.
    /// </summary>
    public class FindAssetPathWithAssetIdEventArgs : EventArgs
    {
        public string AssetId { get; set; } = string.Empty;

        public string Result { get; set; } = string.Empty;
    }
}
