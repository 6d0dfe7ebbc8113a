/*
 * Holds the media bin's sort type, view, sort direction and column flags, read from and written to
 * a MediaBin subkey under the registry key passed in. Load creates the subkey when it is missing
 * and falls back to defaults for absent or undefined enum values. Save writes each setting as an
 * int and writes nothing if the subkey is absent, so Load normally runs first.
 */
using System;
using System.ComponentModel;
using WPFCommonFiles.DataTypes;
using SystemInterface.Microsoft.Win32;

namespace WPFCamtasia.MediaBin
{
    /// <summary>
    /// Maintains configuration information about the media bin. Configuration information is read from and 
    /// written to the windows registry.
    /// </summary>
    public class MediaBinConfig : IMediaBinConfig
    {
        public MediaBinSortType MediaBinSortType { get; set; }
        public MediaBinViewType MediaBinLastUsedView { get; set; }
        public ListSortDirection SortDirection { get; set; }
        public int ColumnDisplayFlag { get; set; }

        /// <summary>
        /// Load the configuration settings from windows registry
        /// </summary>
        public void Load(IRegistryKey registryKey)
        {
            // Opened read-only; a missing subkey is created so that a later Save can find it.
            IRegistryKey openKey = registryKey.OpenSubKey("MediaBin");
            if (openKey == null)
            {
                openKey = registryKey.CreateSubKey("MediaBin");
            }
            MediaBinSortType = ReadAndValidateEnum(openKey, "MediaBinSortType", MediaBinSortType.Date);
            MediaBinLastUsedView = ReadAndValidateEnum(openKey, "MediaBinLastUsedView", MediaBinViewType.Detail);
            SortDirection = ReadAndValidateEnum(openKey, "SortDirection", ListSortDirection.Ascending);
            // Bit flags stored as a plain int; when the value is absent, the default is the Name
            // flag alone.
            ColumnDisplayFlag = (int)openKey.GetValue("ColumnFlag", (int)(MediaBinColumnFlags.Name));
        }

        /// <summary>
        /// Saves the Media Bin configuration settings
        /// </summary>
        public void Save(IRegistryKey registryKey)
        {
            IRegistryKey openKey = registryKey.OpenSubKey("MediaBin", true);
            if (openKey == null)
            {
                return; //softfail
            }
            openKey.SetValue("MediaBinSortType", (int)MediaBinSortType);
            openKey.SetValue("MediaBinLastUsedView", (int)MediaBinLastUsedView);
            openKey.SetValue("SortDirection", (int)SortDirection);
            openKey.SetValue("ColumnFlag", ColumnDisplayFlag);
        }

        private T ReadAndValidateEnum<T>(IRegistryKey regKey, string keyName, T defaultValue) where T : Enum
        {
            // When the value is absent, the boxed default enum comes back, and it passes the
            // IsDefined check below.
            object storedValue = regKey.GetValue(keyName, defaultValue);
            if (storedValue == null)
            {
                return defaultValue;
            }

            // Values written by Save are ints and are checked against the enum's defined values; a
            // stored 99 with no matching member yields the default.
            if (!Enum.IsDefined(typeof(T), storedValue))
            {
                return defaultValue;
            }

            return (T)storedValue;
        }
    }
}
