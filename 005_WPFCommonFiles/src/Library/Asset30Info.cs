/*
 * Holds read-only details of one library asset: type, description, path, duration, creator, link
 * flag, size, dimensions, and creation and modification times.
 */
using System;
using System.Windows;

namespace WPFCommonFiles.Library
{
    /// <summary>
    /// Every property has a private setter that only the constructor uses, so an instance never
    /// changes once it is built.
    /// </summary>
    public class Asset30Info
    {
        #region Properties

        public string AssetType { get; private set; }
        public string AssetDescription { get; private set; }
        public string AssetFullPathFileName { get; private set; }
        public TimeSpan AssetDuration { get; private set; }
        public string AssetCreator { get; private set; }
        public bool IsLinkedAsset { get; private set; }
        public long AssetSize { get; private set; }
        public Size AssetDimension { get; private set; }
        public DateTime AssetCreation { get; private set; }
        public DateTime AssetLastModified { get; private set; }

        #endregion

        #region Constructor

        /// <summary>
        /// Arguments are stored as given, without checks; null strings, zero sizes and default
        /// dates pass through unchanged.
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
        #endregion
    }
}
