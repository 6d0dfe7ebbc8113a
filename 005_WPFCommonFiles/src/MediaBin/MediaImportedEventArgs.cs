/*
 * Event data carrying the paths of imported media files. The sequence is stored as given, and null
 * is not rejected.
 */
using System;
using System.Collections.Generic;

namespace WPFCommonFiles.MediaBin
{
    public class MediaImportedEventArgs : EventArgs
    {
        public IEnumerable<string> FilePaths { get; }

        public MediaImportedEventArgs(IEnumerable<string> filePaths)
        {
            FilePaths = filePaths;
        }
    }
}
