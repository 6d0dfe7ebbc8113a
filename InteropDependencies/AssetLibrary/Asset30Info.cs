/*
 * Immutable record of one asset's metadata: the constructor copies each argument into a get-only
 * property, and nothing can change it afterwards. No argument is checked, so null strings, a
 * negative size and any dates pass through as given.
 */
using System;
using System.Windows;

namespace InteropDependencies.AssetLibrary
{
    /// <summary>
    /// Read-only description of an asset from a version 3 library, written to the asset's info file.
    /// </summary>
    public class Asset30Info
    {
        /// <summary>
        /// assetType, assetDescription, assetFullPathFileName and assetCreator are all strings, so
        /// a call that swaps two of them still compiles; the same holds for assetCreation and
        /// assetLastModified.
        /// </summary>
        public Asset30Info(string assetType, string assetDescription, string assetFullPathFileName, TimeSpan assetDuration, string assetCreator, bool isLinkedAsset, long assetSize,
                           Size assetDimension, DateTime assetCreation, DateTime assetLastModified)
        {
            AssetType = assetType;
            AssetDescription = assetDescription;
            AssetFullPathFileName = assetFullPathFileName;
            AssetDuration = assetDuration;
            AssetCreator = assetCreator;
            IsLinkedAsset = isLinkedAsset;
            AssetSize = assetSize;
            AssetDimension = assetDimension;
            AssetCreation = assetCreation;
            AssetLastModified = assetLastModified;
        }

        public string AssetType { get; }

        public string AssetDescription { get; }

        public string AssetFullPathFileName { get; }

        public TimeSpan AssetDuration { get; }

        public string AssetCreator { get; }

        public bool IsLinkedAsset { get; }

        public long AssetSize { get; }

        /// <summary>
        /// System.Windows.Size, so width and height are doubles.
        /// </summary>
        public Size AssetDimension { get; }

        public DateTime AssetCreation { get; }

        public DateTime AssetLastModified { get; }
    }
}
