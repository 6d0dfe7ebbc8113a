/*
 * Holds one Google Drive listing entry as a read-only record. GoogleDriveLib.GetItems fills its
 * fields from Drive file metadata, and GetIterator wraps a list of these entries for walking in
 * order.
 */
using System;
using System.Collections.Generic;

namespace DrariZo
{
    public class DriveItem
    {
        public DriveItem(string strName, string strID, string strExt, string strURL, bool bFolder, bool bIsSharedWithMe, long lFileSize, DateTimeOffset dtLastModifiedDate)
        {
            this.Name = strName;
            this.ID = strID;
            // Null or empty extension and URL become empty strings, so readers never see null for
            // these two fields. Name and ID are stored exactly as given.
            this.Extension = string.IsNullOrEmpty(strExt) ? string.Empty : strExt;
            this.Url = string.IsNullOrEmpty(strURL) ? string.Empty : strURL;
            this.IsFolder = bFolder;
            this.IsSharedWithMe = bIsSharedWithMe;
            this.FileSize = lFileSize;
            this.LastModifiedDate = dtLastModifiedDate;
        }
        public string Name { get; }
        public string ID { get; }
        public string Extension { get; }
        public string Url { get; }
        public bool IsFolder { get; }
        public bool IsSharedWithMe { get; }
        public long FileSize { get; }
        public DateTimeOffset LastModifiedDate { get; }

        /// <summary>
        /// The iterator keeps the same list object, so items added to the list later are still
        /// reached.
        /// </summary>
        public static DriveItemIterator GetIterator(ref IList<DriveItem> listItems)
        {
            return new DriveItemIterator(ref listItems);
        }
    }
}
