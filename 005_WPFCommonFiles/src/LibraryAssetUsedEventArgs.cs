/*
 * Reports that an asset folder was used and when it was last used.
 */
using System;

namespace WPFCommonFiles
{
    public class LibraryAssetUsedEventArgs : EventArgs
    {
        public string AssetFolder
        {
            get;
            set;
        }

        public DateTime LastUsedDate
        {
            get;
            set;
        }
    }

}
