/*
 * Reports which file names failed to be added to the library under one import id.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles
{
    public class LibraryAssetFailedToBeAddedEventArgs : EventArgs
    {
        public Guid ImportId { get; set; }
        public IEnumerable<string> FileNames { get; set; }
    }
}
