/*
 * Passes an asset id in and the found path back; both start empty.
 */
using System;

namespace WPFCommonFiles
{
    public class FindAssetPathWithAssetIdEventArgs : EventArgs
    {
        public string AssetId { get; set; } = string.Empty;
        public string Result { get; set; } = string.Empty;
    }
}
